/*
 * Singleton that gives the IController base the suit gift bag popup's anchor, pop settings and
 * prefab path, builds its UISuitgiftbag view once, and keeps a countdown advanced by calls to
 * Timer.
 */
using UnityEngine;

public class SuitgiftbagController : IController{
    private static SuitgiftbagController _self = null;
    public static SuitgiftbagController getInstance()
    {
        if (_self == null)
        {
            _self = new SuitgiftbagController();
        }
        return _self;
    }
    private VoidDelegate mTimerCallBack;
    private int mTime = 3;
    public override int GetAnchor()
    {
        return 4; 
    }

    public override bool GetPop()
    {
        return true;
    }
   
    public override int GetPopEffect()
    {
        return 1;
    }

    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/ui/suitgiftbagui/suitgiftbagui";
    }
    public void InitUI()
    {
        // Returns early once built, so repeated calls keep the first view.
        if (GetUIInited)
        {
            return;
        }
        UISuitgiftbag ui = new UISuitgiftbag();
        base.InitUI(ui);
    }

    public void SetTimerCallBack(VoidDelegate callback)
    {
        mTimerCallBack = callback;
    }
    public int GetTime()
    {
        return mTime;
    }
    public void ReseTime()
    {
        mTime = 3;
    }
    public void ReseTimeTitle()
    {
        mTime = 8;
    }
    public void Timer()
    {
        // Decrements first; the callback runs while the result is 0 or more, so from 3 it fires at
        // 2, 1 and 0, then the count stays at 0 with no callback until a reset.
        mTime--;
        if (mTime >= 0)
        {
            if (mTimerCallBack != null)
            {
                mTimerCallBack();
            }
        }
        else
        {
            mTime = 0;
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
