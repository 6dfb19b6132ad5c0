// Stand-in for iTween (the tween library, not available here): MoveTo and RotateTo move their
// target's local (or world) x/y/z to the values given over "time" seconds of scaled time, in the
// frame loop, linearly whatever the ease. A new tween of the same kind replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutCubic
    }

    private string mKind;
    private Hashtable mArgs;
    private Vector3 mFrom;
    private Vector3 mTo;
    private bool mLocal;
    private float mTime;
    private float mElapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.mKind == kind)
            {
                Destroy(running);
                running.enabled = false;
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
        tween.mLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.mTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.mFrom = tween.Current();
        tween.mTo = tween.mFrom;
        if (args.ContainsKey("x")) tween.mTo.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.mTo.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) tween.mTo.z = Convert.ToSingle(args["z"]);
    }

    private Vector3 Current()
    {
        if (mKind == "move")
        {
            return mLocal ? transform.localPosition : transform.position;
        }
        return (mLocal ? transform.localRotation : transform.rotation).eulerAngles;
    }

    private void Apply(Vector3 value)
    {
        if (mKind == "move")
        {
            if (mLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
        else if (mLocal)
        {
            transform.localRotation = Quaternion.Euler(value);
        }
        else
        {
            transform.rotation = Quaternion.Euler(value);
        }
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float factor = mTime > 0 ? Mathf.Clamp(mElapsed / mTime, 0f, 1f) : 1f;
        Apply(factor >= 1f ? mTo : mFrom + (mTo - mFrom) * factor);
        if (factor >= 1f)
        {
            enabled = false;
            Destroy(this);
        }
    }
}
