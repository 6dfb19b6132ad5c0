using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ticks the registered IMonoBase scripts and the delayed calls from LSharpInterface's frame hooks.
/// A scene change drops the scripts that are not marked DontDestroyOnLoad.
/// </summary>
public class SceneScriptManager
{
    private class DelayItem
    {
        public float time;
        public VoidDelegate callBack;
    }

    private static readonly List<IMonoBase> mScripts = new List<IMonoBase>();
    private static readonly List<DelayItem> mDelays = new List<DelayItem>();
    private static float mSlowEnd = -1f;

    public static void Reg(IMonoBase mono)
    {
        if (mono == null || mScripts.Contains(mono))
        {
            return;
        }
        mScripts.Add(mono);
        mono.Awake();
    }

    public static void UnReg(IMonoBase mono)
    {
        if (mono != null && mScripts.Remove(mono))
        {
            mono.OnDestroy();
        }
    }

    /// <summary>Calls back after that many seconds of game time.</summary>
    public static void DelayCall(float delay, VoidDelegate callBack)
    {
        DelayItem item = new DelayItem();
        item.time = Time.time + delay;
        item.callBack = callBack;
        mDelays.Add(item);
    }

    /// <summary>Runs the game at timeScale for duration seconds of real time, then at normal speed.</summary>
    public static void TimeSlow(float duration, float timeScale)
    {
        Time.timeScale = timeScale;
        mSlowEnd = Time.realtimeSinceStartup + duration;
    }

    public static void Update()
    {
        foreach (IMonoBase mono in mScripts.ToArray())
        {
            if (!mScripts.Contains(mono))
            {
                continue;
            }
            if (!mono.Started)
            {
                mono.Start();
            }
            mono.Update();
            mono.FixedUpdate();
        }
    }

    public static void LateUpdate()
    {
        if (mSlowEnd >= 0 && Time.realtimeSinceStartup >= mSlowEnd)
        {
            mSlowEnd = -1f;
            Time.timeScale = 1f;
        }
        foreach (DelayItem item in mDelays.ToArray())
        {
            if (Time.time >= item.time && mDelays.Remove(item))
            {
                item.callBack();
            }
        }
    }

    /// <summary>Called once a new scene is loaded.</summary>
    public static void OnLevelLoaded()
    {
        foreach (IMonoBase mono in mScripts.ToArray())
        {
            if (!mono.DontDestroyOnLoad)
            {
                UnReg(mono);
            }
        }
    }
}
