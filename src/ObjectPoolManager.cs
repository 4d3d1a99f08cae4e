/*
 * Keeps the effect instances of each prefab for reuse. Spawn takes a free instance of the prefab,
 * or makes a new one when none is free, and places and shows it; Unspawn hides an instance and
 * frees it again (an object that came from no pool is destroyed); New makes instances ahead of
 * time; ClearAll destroys the free instances and forgets every pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager
{
    private static Dictionary<GameObject, Stack<GameObject>> sFree = new Dictionary<GameObject, Stack<GameObject>>();
    private static Dictionary<GameObject, GameObject> sSpawned = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null)
        {
            return null;
        }

        GameObject go = null;
        Stack<GameObject> free = FreeOf(prefab);
        while (free.Count > 0 && go == null)
        {
            go = free.Pop();
        }
        if (go == null)
        {
            go = Object.Instantiate(prefab) as GameObject;
        }

        sSpawned[go] = prefab;
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    public static void Unspawn(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        GameObject prefab;
        if (!sSpawned.TryGetValue(go, out prefab))
        {
            Object.Destroy(go);
            return;
        }

        sSpawned.Remove(go);
        go.SetActive(false);
        FreeOf(prefab).Push(go);
    }

    public static void New(GameObject prefab, int count)
    {
        if (prefab == null)
        {
            return;
        }

        Stack<GameObject> free = FreeOf(prefab);
        for (int i = 0; i < count; i++)
        {
            GameObject go = Object.Instantiate(prefab) as GameObject;
            go.SetActive(false);
            free.Push(go);
        }
    }

    public static void ClearAll()
    {
        foreach (Stack<GameObject> free in sFree.Values)
        {
            foreach (GameObject go in free)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }
        sFree.Clear();
        sSpawned.Clear();
    }

    private static Stack<GameObject> FreeOf(GameObject prefab)
    {
        Stack<GameObject> free;
        if (!sFree.TryGetValue(prefab, out free))
        {
            free = new Stack<GameObject>();
            sFree[prefab] = free;
        }
        return free;
    }
}
