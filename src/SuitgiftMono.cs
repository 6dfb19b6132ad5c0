using UnityEngine;

/// <summary>
/// Ticks the suit gift bag's countdown: calls SuitgiftbagController.Timer once a second of game
/// time while the bag screen is open.
/// </summary>
public class SuitgiftMono : IMonoBase
{
    float mTimeIndex = 0;
    float mTime = 1f;

    public override void Update()
    {
        base.Update();
        mTimeIndex += Time.deltaTime;
        if (mTimeIndex >= mTime)
        {
            mTimeIndex -= mTime;
            SuitgiftbagController.getInstance().Timer();
        }
    }
}
