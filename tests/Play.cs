using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, in a save folder of its own, and drives it with the
/// host's commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "fishgame-" + Guid.NewGuid());

    protected Play()
    {
        Console.SetOut(log);
        Program.Start(saves);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(saves, true);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static GameObject Find(string name) => Program.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static T The<T>() where T : Component => (T)Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<T>() != null).GetComponent<T>();

    /// <summary>Level n from the map, with level 1's dialogue stepped through.</summary>
    protected static void StartLevel(int n)
    {
        PlayerPrefs.SetFloat("Maxlv", n);
        Run("call UIControll.btnPlay", "click " + n);
        if (n == 1) Run("call CaControler.btnSkip", "call CaControler.btnSkip", "call CaControler.btnSkip", "call CaControler.btnSkip");
    }
}
