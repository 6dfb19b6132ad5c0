/*
 * Recycles GameObjects in queues keyed by the object's name. AddPool hides an object and queues
 * it, InPool tells whether one is waiting, and GetPool dequeues and shows it. Call InPool before
 * GetPool, because GetPool throws for an unknown name or an empty queue.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps finished effect objects by name, hidden, to be shown again instead of built anew.
/// </summary>
public class ObjectPool
{
    public static readonly ObjectPool Instance = new ObjectPool();

    private readonly Dictionary<string, Queue<GameObject>> mPool = new Dictionary<string, Queue<GameObject>>();

    public bool InPool(string name)
    {
        Queue<GameObject> queue;
        return mPool.TryGetValue(name, out queue) && queue.Count > 0;
    }

    public GameObject GetPool(string name)
    {
        GameObject go = mPool[name].Dequeue();
        go.SetActive(true);
        return go;
    }

    public void AddPool(GameObject go)
    {
        Queue<GameObject> queue;
        if (!mPool.TryGetValue(go.name, out queue))
        {
            queue = new Queue<GameObject>();
            mPool[go.name] = queue;
        }
        go.SetActive(false);
        queue.Enqueue(go);
    }

    /// <summary>
    /// Destroys every queued object and empties the pool. Objects already taken out are left alone.
    /// </summary>
    public void Destroy()
    {
        foreach (Queue<GameObject> queue in mPool.Values)
        {
            foreach (GameObject go in queue)
            {
                GameObjectTool.Destroy(go);
            }
        }
        mPool.Clear();
    }
}
