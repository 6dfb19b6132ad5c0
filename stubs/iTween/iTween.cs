// Stand-in for the iTween plugin's MoveTo and Hash: the move runs in the frame loop over scaled
// time ("time", after "delay") to the axes given ("x", "y", "z"), locally when "islocal" is true.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable mArgs;
    private float mElapsed;
    private bool mStarted;
    private Vector3 mFrom;
    private Vector3 mTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>A new move on an object replaces the one it is making.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.mArgs = args;
        tween.mElapsed = 0f;
        tween.mStarted = false;
        tween.enabled = true;
    }

    private bool IsLocal
    {
        get { return mArgs.ContainsKey("islocal") && (bool)mArgs["islocal"]; }
    }

    private float Number(string key)
    {
        return mArgs.ContainsKey(key) ? System.Convert.ToSingle(mArgs[key]) : 0f;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float delay = Number("delay");
        if (mElapsed < delay)
        {
            return;
        }
        if (!mStarted)
        {
            mStarted = true;
            mFrom = IsLocal ? transform.localPosition : transform.position;
            mTo = mFrom;
            if (mArgs.ContainsKey("x")) mTo.x = Number("x");
            if (mArgs.ContainsKey("y")) mTo.y = Number("y");
            if (mArgs.ContainsKey("z")) mTo.z = Number("z");
        }
        float time = Number("time");
        float factor = time > 0f ? Mathf.Clamp((mElapsed - delay) / time, 0f, 1f) : 1f;
        Vector3 position = mFrom + (mTo - mFrom) * factor;
        if (IsLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
        if (factor >= 1f)
        {
            enabled = false;
        }
    }
}
