using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a callback after a delay in game time, as a coroutine on a root object that survives scene
/// changes. Any delegate without parameters is taken (method groups, VoidDelegate and
/// IMonoBase.VoidDelegate).
/// </summary>
public class CSharpEnumerator : MonoBehaviour
{
    private static CSharpEnumerator mInstance;

    public static CSharpEnumerator Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("CSharpEnumerator");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<CSharpEnumerator>();
            }
            return mInstance;
        }
    }

    public void YieldReturn(float seconds, Delegate callBack)
    {
        StartCoroutine(WaitAndCall(seconds, callBack));
    }

    private IEnumerator WaitAndCall(float seconds, Delegate callBack)
    {
        yield return new WaitForSeconds(seconds);
        callBack.DynamicInvoke();
    }
}
