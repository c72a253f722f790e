using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        // Each test is a fresh launch of the game: its static state starts over.
        typeof(UnityIap).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GPS).GetField("sAutoAuthenticate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        UnityEngine.Purchasing.UnityPurchasing.PaysInTest = false;
        Program.Start(saves);
    }

    /// <summary>A script's exception is only logged, as in Unity; here it fails the test.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static GameObject Find(string name) => Program.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static T The<T>() where T : Component => (T)Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<T>() != null).GetComponent<T>();

    protected static Game_PlayerControl Player => Game_PlayerControl.Instance;
    protected static CaControler Sea => CaControler.ins;
    protected static void Wait(float seconds) => Program.Run(FormattableString.Invariant($"wait {seconds}"));

    /// <summary>Spawns a prefab's copy where the player is, as the level's own spawns do.</summary>
    protected static GameObject AtPlayer(GameObject prefab, float dx = 0) =>
        prefab.Spawn(Player.transform.position + new Vector3(dx, 0, 0));

    /// <summary>Level 1 with its dialogue still open, past the spawn shield: the player is in play and nothing spawns.</summary>
    protected static void Sandbox()
    {
        StartLevel(1, false);
        Wait(5.1f);
    }

    /// <summary>Level n from the map, with level 1's dialogue stepped through.</summary>
    protected static void StartLevel(int n, bool skipDialogue = true)
    {
        PlayerPrefs.SetFloat("Maxlv", n);
        Run("call UIControll.btnPlay", "click " + n);
        if (n == 1 && skipDialogue) Run("call CaControler.btnSkip", "call CaControler.btnSkip", "call CaControler.btnSkip", "call CaControler.btnSkip");
    }
}
