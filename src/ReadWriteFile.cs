using System.IO;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class LevelInfor
{
    public int NumStar;
}

/// <summary>
/// Saves a value as JSON under its name in Application.persistentDataPath. Before anything is
/// saved, ReadList falls back on the default shipped as Resources/name.
/// </summary>
public static class ReadWriteFile
{
    public static T ReadList<T>(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        string json = File.Exists(path) ? File.ReadAllText(path) : ((TextAsset)Resources.Load(name)).text;
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static void SaveList<T>(T value, string name)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), JsonConvert.SerializeObject(value));
    }
}
