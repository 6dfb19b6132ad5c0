/*
 * Assets load synchronously from Resources and are cached by path, so a second GetRes for the same
 * path returns the cached object. AddResTask therefore fires its callback within the same call.
 * UnLoadRes only forgets cache entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's assets by path. Prepare reports ready, then each AddResTask loads its list and
/// reports the task's event name to the load-complete callback.
/// </summary>
public class IResManager
{
    public static readonly IResManager Instance = new IResManager();

    private Action<string> mOnLoadComplete;
    private readonly Dictionary<string, UnityEngine.Object> mLoaded = new Dictionary<string, UnityEngine.Object>();

    public void Prepare(Action onPrepared, Action<string> onLoadComplete)
    {
        mOnLoadComplete = onLoadComplete;
        onPrepared();
    }

    public void AddResTask(List<string> paths, string eventName)
    {
        foreach (string path in paths)
        {
            GetRes(path, ComTool.GetABNameByPath(path));
        }
        // Before Prepare no callback is set, so the event name is dropped.
        if (mOnLoadComplete != null)
        {
            mOnLoadComplete(eventName);
        }
    }

    public UnityEngine.Object GetRes(string path, string abName)
    {
        UnityEngine.Object res;
        // Unity makes a destroyed object compare equal to null, so a stale cache entry is loaded
        // again.
        if (!mLoaded.TryGetValue(path, out res) || res == null)
        {
            res = Resources.Load(path);
            if (res == null)
            {
                Debug.LogWarning("res not found: " + path);
                // A missing asset is not cached, so later calls try again.
                return null;
            }
            mLoaded[path] = res;
        }
        return res;
    }

    public void UnLoadRes(List<string> paths)
    {
        if (paths == null)
        {
            return;
        }
        foreach (string path in paths)
        {
            mLoaded.Remove(path);
        }
    }
}
