/*
 * Types a string into a UILabel one character per step from Update; SetData starts a run, Reset
 * rewinds it, and ShowComplete shows the full text and stops without calling back.
 */
using UnityEngine;

public class StoryMono : IMonoBase {

    private UILabel mLabel;
    private string mText;
    private VoidDelegate mCallBack;

    private int mIndex = 0; 
    private bool mExcute = false;
    public void SetData(UILabel label,string txt,VoidDelegate callback)
    {
        mLabel = label;
        mText = txt;
        mCallBack = callback;
        mExcute = true;
    }

    public void Reset()
    {
        time = 0.0f;
        mIndex = 0;
        mExcute = true;
    }
    public void ShowComplete()
    {
        mIndex = 0;
        time = 0f;
        mLabel.text = mText;
        mExcute = false;
    }

    public override void Update()
    {
        base.Update();
        if(!mExcute)
        {
            return;
        }
        // A step runs once the inherited time passes 0.06 and zeroes it; for "abc" the steps show
        // "a", "ab", "abc", and the fourth step fires the callback.
        if (time > 0.06f)
        {
            time = 0f;
            mIndex++;
            if (mIndex <= mText.Length)
            {
                mLabel.text = mText.Substring(0,mIndex);
            }
            else
            {
                if (mCallBack != null)
                {
                    mCallBack();
                    // Nulled so it fires once per SetData while Update keeps running.
                    mCallBack = null;
                }
            }
        }
    }
}
