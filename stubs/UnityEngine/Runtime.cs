// Stand-in for the Unity engine's runtime services (UnityEngine): Debug, Application, Input,
// Screen, PlayerPrefs, JsonUtility, Resources and the attributes the scripts use. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public enum RuntimePlatform { OSXPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static bool isEditor => false;
        /// <summary>
        /// Fixed to Android on any machine, where Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get; private set; } = DefaultDataPath();
        /// <summary>Set once the game has asked to quit, for the host to stop.</summary>
        public static bool quitRequested { get; private set; }

        // Unity's Linux default: ~/.config/unity3d/<company>/<product>.
        static string DefaultDataPath() =>
            Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") ??
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config"),
                "unity3d", "DefaultCompany", "FishGame");

        /// <summary>
        /// Only logs the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);

        /// <summary>
        /// Unity closes the player here, but this only logs and sets the flag.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        internal static void Reset(string dataPath)
        {
            persistentDataPath = dataPath ?? DefaultDataPath();
            quitRequested = false;
        }
    }

    public enum KeyCode { None, Escape }

    /// <summary>Mouse button 0 stands for the finger. The host sets it before a frame.</summary>
    public static class Input
    {
        static bool held, pressed;
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Host: the finger goes down, or moves, at this screen pixel.</summary>
        public static void Touch(float x, float y)
        {
            pressed |= !held;
            held = true;
            mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>Host: the finger is lifted.</summary>
        public static void Release() => held = false;

        /// <summary>Host: the key goes down and up within the next frame.</summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            pressed = false;
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with a fixed 1280 by 720 default, where Unity reports the real screen
        /// through read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Kept as JSON in a file in Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each type has its own dictionary, so one key can hold an int, a float and a string at
        /// once, whereas Unity keeps one value per key.
        /// </summary>
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Store Data
        {
            get
            {
                if (store == null) Load();
                return store;
            }
        }

        internal static void Load() =>
            store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }
    }

    /// <summary>Public fields to and from JSON, handed on to Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also reads and writes public properties and skips private [SerializeField]
        /// fields, both unlike Unity's JsonUtility.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Reads text assets from the Resources folder copied beside the build.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>There is no UI hit test here, so the pointer is never over a UI object.</summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
