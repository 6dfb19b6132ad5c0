// Stand-ins for NGUI's tweens (UITweener, TweenPosition): they move their target over scaled time
// in the frame loop, forward when enabled and back on PlayReverse, then stop.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float mFactor;
    private int mDirection = 1;


    public void PlayReverse()
    {
        mDirection = -1;
        enabled = true;
    }

    void Update()
    {
        mFactor = Mathf.Clamp(mFactor + mDirection * Time.deltaTime / (duration > 0 ? duration : 1e-5f), 0f, 1f);
        OnUpdate(mFactor);
        if (mFactor <= 0f || mFactor >= 1f)
        {
            enabled = false;
        }
    }

    protected virtual void OnUpdate(float factor)
    {
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}
