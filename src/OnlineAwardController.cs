using UnityEngine;

/// <summary>
/// The online award: it is ready once the player has been in the game OnlineTime seconds of game
/// time, counted from the first call; the countdown calls the timer callback each second. Its own
/// screen is not in this code, so InitUI opens a popup that closes on its mask.
/// </summary>
public class OnlineAwardController : DefaultPopupController
{
    private const int OnlineTime = 300;
    private static OnlineAwardController _self = null;
    private int mTime = OnlineTime;
    private VoidDelegate mTimerCallBack;
    private float mNextTick;

    private OnlineAwardController()
    {
        mNextTick = Time.time + 1f;
        SceneScriptManager.DelayCall(1f, Tick);
    }

    public static OnlineAwardController getInstance()
    {
        if (_self == null)
        {
            _self = new OnlineAwardController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/onlineawardui/onlineawardui";
    }

    /// <summary>Seconds left until the award is ready, 0 once it is.</summary>
    public int GetTime()
    {
        return mTime;
    }

    public void SetTimerCallBack(VoidDelegate callBack)
    {
        mTimerCallBack = callBack;
    }

    private void Tick()
    {
        if (mTime <= 0)
        {
            return;
        }
        mTime--;
        if (mTimerCallBack != null)
        {
            mTimerCallBack();
        }
        // Each second is counted from the last one's due time, not from the frame that ran it.
        mNextTick += 1f;
        SceneScriptManager.DelayCall(mNextTick - Time.time, Tick);
    }
}
