// Stand-in for iTween (the tween library): RotateTo turns the target to the given euler angles
// over "time" seconds of game time in the frame loop, each axis the shortest way round, as
// iTween's own clerp does; the easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mTime;
    private float mElapsed;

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

    private void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime <= 0 ? 1f : Mathf.Clamp(mElapsed / mTime, 0f, 1f);
        transform.rotation = Quaternion.Euler(Clerp(mFrom.x, mTo.x, t), Clerp(mFrom.y, mTo.y, t), Clerp(mFrom.z, mTo.z, t));
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    private static float Clerp(float from, float to, float t)
    {
        float diff = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + diff * t;
    }
}
