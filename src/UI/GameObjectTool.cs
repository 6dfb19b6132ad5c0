/*
 * Thin wrappers over Unity's find, instantiate and destroy. Destroy skips null, and Instantiate
 * gives null when the copy isn't a GameObject.
 */
using UnityEngine;

public class GameObjectTool
{
    public static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    public static GameObject Instantiate(Object original)
    {
        return Object.Instantiate(original) as GameObject;
    }

    public static void Destroy(GameObject go)
    {
        if (go != null)
        {
            Object.Destroy(go);
        }
    }
}
