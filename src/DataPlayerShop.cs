/*
 * Defines the serializable shop entry and a helper that wraps an array in an object with a single
 * Items field. JsonUtility cannot serialize a top-level array, so arrays round-trip as
 * {"Items":[...]}.
 */
using UnityEngine;
[System.Serializable]
public class DataPlayerShop
{
    public int id;
    public string name;
    public float speedplayer;
    public float kinhnghiem;
    public int giatien;
    public int active;
}
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        /// <summary>
        /// This field name is the JSON key, so saved data only reads back while it stays Items.
        /// </summary>
        public T[] Items;
    }
}
