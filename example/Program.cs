using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: registers the scenes, loads MainPlay, then runs one command a line from standard
/// input until the input ends or the game quits. The save folder may be given as the argument.
/// </summary>
public static class Program
{
    public const float Frame = 1f / 60;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>Starts the game afresh with its saves in dataPath (null: Unity's default folder).</summary>
    public static void Start(string dataPath)
    {
        Engine.Reset(dataPath);
        Scenes.Register();
        SceneManager.LoadScene("MainPlay");
        Engine.Step(Frame);
    }

    /// <summary>Runs one command. A command that acts is followed by one frame.</summary>
    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word[0])
        {
            case "call":
                Call(word[1], word.Length > 2 ? word[2] : null);
                break;
            case "click":
                Button button = Find(word[1])?.GetComponent<Button>();
                if (button == null) Console.WriteLine("No button " + word[1]);
                else if (button.interactable) button.onClick.Invoke();
                break;
            case "touch":
                Input.Touch(Number(word[1]), Number(word[2]));
                break;
            case "release":
                Input.Release();
                break;
            case "key":
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
                break;
            case "wait":
                for (int i = (int)Math.Round(Number(word[1]) / Frame); i > 0 && !Application.quitRequested; i--) Engine.Step(Frame);
                return;
            case "show":
                Console.Write(Show());
                return;
            default:
                Console.WriteLine("Unknown command: " + word[0]);
                return;
        }
        Engine.Step(Frame);
    }

    /// <summary>The active object of that name.</summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// What a button's on-click entry does: a public method of the active component of that type,
    /// or of an inactive one (a popup's button may name the hidden player), as Unity's events do.
    /// </summary>
    static void Call(string target, string argument)
    {
        string[] part = target.Split('.');
        Type type = typeof(Game_PlayerControl).Assembly.GetType(part[0]);
        Component component = type == null ? null : Engine.Objects.OrderBy(o => !o.activeInHierarchy)
            .Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        MethodInfo method = type?.GetMethod(part[1], BindingFlags.Public | BindingFlags.Instance);
        if (component == null || method == null)
        {
            Console.WriteLine("Nothing active to call " + target);
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null
            : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>One line per active object: its name, position, text and the clips its AudioSources play.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
            string sounds = string.Join(",", o.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name));
            screen.AppendLine(o.name + " " + o.transform.position + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"")
                + (sounds == "" ? "" : " playing " + sounds));
        }
        return screen.ToString();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
