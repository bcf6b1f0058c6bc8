/*
 * Keeps one list of instances per prefab, keyed by the prefab object itself. Spawn reuses the
 * first instance that still exists and is inactive, or else instantiates and records a new one,
 * then places and activates it. Turning an instance off makes it available again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses a prefab's turned-off instances, and makes new ones while all are on.
/// </summary>
public static class SmartPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }

        GameObject instance = pool.Find(item => item && !item.activeSelf);
        if (instance == null)
        {
            instance = Object.Instantiate(prefab);
            pool.Add(instance);
        }

        instance.transform.position = position;
        instance.transform.rotation = rotation;
        instance.SetActive(true);
        return instance;
    }
}
