/*
 * Pause dialog for a fight. Continue sets the time scale back to 1, clears the game pause flag and
 * closes this UI by its path. Close does the same and then reports the fight as lost through
 * FightManager.
 */
using UnityEngine;

public class UIPause : UIBase
{
    GameObject mClose;
    GameObject mContinue;

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    void InitUI()
    {
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mContinue = transform.FindChild("content/CC/btncontinue").gameObject;

        RigEventListener();
    }

    private void RigEventListener()
    {
        UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mContinue).onClick = OnClickContinue;
    }

    private void RemoveEventListener()
    {
        UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mContinue).onClick = null;
    }

    private void OnClickClose(GameObject go)
    {
        // Continue runs first, so time is unpaused and the dialog is closed before FightLose is
        // called.
        OnClickContinue(null);
        FightManager.GetInstance().FightLose();
    }

    private void OnClickContinue(GameObject go)
    {
        Time.timeScale = 1f;
        IHelp.SetGamePause(false);
        UIManager.CloseUI("force/ui/fightherosui/pauseui");
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
        mClose = null;
        mContinue = null;
    }
}
