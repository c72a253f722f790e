using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawn reuses an instance recycled from the same prefab, or makes a new one. Recycle hides a
/// spawned instance and keeps it for reuse; an object that was never spawned is destroyed.
/// </summary>
public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return Spawn(prefab, position, prefab.transform.rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        if (!pooled.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            pooled[prefab] = list;
        }
        // Instances destroyed with their scene are dropped.
        list.RemoveAll(o => o == null);
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            obj.transform.SetParent(null);
            obj.transform.position = position;
            obj.transform.rotation = rotation;
        }
        else
        {
            obj = Object.Instantiate(prefab, position, rotation);
            spawned[obj] = prefab;
        }
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (spawned.TryGetValue(obj, out prefab))
        {
            // Recycling a pooled instance again does nothing.
            if (!pooled[prefab].Contains(obj))
            {
                pooled[prefab].Add(obj);
                obj.SetActive(false);
            }
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        Recycle(obj.gameObject);
    }
}
