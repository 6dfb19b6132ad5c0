/*
 * Runs whatever callbacks are attached to its update delegate on each Update, then the base
 * update.
 */
using UnityEngine;

public class LotteryGetCardMono : IMonoBase
{
    #region 功能函数
    public VoidDelegate mUpdateDelegate;

    public LotteryGetCardMono()
    {
    }

    public void SetDelegate(VoidDelegate callback)
    {
        mUpdateDelegate += callback;
    }

    public void DelDelegate(VoidDelegate callback)
    {
        mUpdateDelegate -= callback;
    }

    #endregion


    public override void Update()
    {
        // Null when no callback is attached, and invoking it then would throw.
        if (mUpdateDelegate != null)
        {
            mUpdateDelegate();
        }

        base.Update();
    }
}
