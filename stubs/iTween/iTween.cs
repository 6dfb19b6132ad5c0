// Stand-in for iTween (the tween library). RotateTo turns the target to the given euler angles
// over "time" seconds of game time in the frame loop, each axis the shortest way round, as
// iTween's own clerp does. MoveTo moves it over "time", after "delay", to the axes given ("x",
// "y", "z"), locally when "islocal" is true; a new move replaces the one the target is making.
// The easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mTime;
    private float mElapsed;
    private Hashtable mMove;
    private bool mStarted;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mFrom = target.transform.rotation.eulerAngles;
        tween.mTo = (Vector3)args["rotation"];
        tween.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.mMove != null)
            {
                old.mMove = null;
                old.mTime = -1f;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mMove = args;
        tween.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    private void Update()
    {
        mElapsed += Time.deltaTime;
        if (mMove != null)
        {
            UpdateMove();
            return;
        }
        if (mTime < 0)
        {
            return; // a move that ended or was replaced, waiting for its destruction
        }
        float t = mTime <= 0 ? 1f : Mathf.Clamp(mElapsed / mTime, 0f, 1f);
        transform.rotation = Quaternion.Euler(Clerp(mFrom.x, mTo.x, t), Clerp(mFrom.y, mTo.y, t), Clerp(mFrom.z, mTo.z, t));
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    private void UpdateMove()
    {
        bool local = mMove.Contains("islocal") && (bool)mMove["islocal"];
        float delay = mMove.Contains("delay") ? Convert.ToSingle(mMove["delay"]) : 0f;
        if (mElapsed < delay)
        {
            return;
        }
        if (!mStarted)
        {
            mStarted = true;
            mFrom = local ? transform.localPosition : transform.position;
            mTo = mFrom;
            if (mMove.Contains("x")) mTo.x = Convert.ToSingle(mMove["x"]);
            if (mMove.Contains("y")) mTo.y = Convert.ToSingle(mMove["y"]);
            if (mMove.Contains("z")) mTo.z = Convert.ToSingle(mMove["z"]);
        }
        float t = mTime <= 0 ? 1f : Mathf.Clamp((mElapsed - delay) / mTime, 0f, 1f);
        Vector3 position = mFrom + (mTo - mFrom) * t;
        if (local)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
        if (t >= 1f)
        {
            mMove = null;
            mTime = -1f;
            Destroy(this);
        }
    }

    private static float Clerp(float from, float to, float t)
    {
        float diff = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + diff * t;
    }
}
