/*
 * Shows a message box whose text comes from the shared MsgBoxController at init. The close and
 * continue buttons each close the box by its resource path and then report that choice back to the
 * same controller.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class UIMsgBox : UIBase
{

    #region 定义
    private GameObject mClose;
    private GameObject mContinue;
    private UILabel mText;
    #endregion

    #region 功能函数

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    void InitUI()
    {
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mContinue = transform.FindChild("content/CC/btncontinue").gameObject;
        mText = transform.FindChild("content/CC/txt").GetComponent<UILabel>();

        
        RigEventListener();
        // The text is read once at init, so content changed later is not shown.
        String content = MsgBoxController.getInstance().GetContent();
        mText.text = content;
    }

    void RigEventListener()
    {
        UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mContinue).onClick = OnClickContinue;
    }

    void RemoveEventListener()
    {
        UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mContinue).onClick = null;
    }


    #region OnClick

    void OnClickClose(GameObject go)
    {
        // The box is closed before the controller hears of the click.
        UIManager.CloseUI("force/ui/msgboxui/msgboxui");
        MsgBoxController.getInstance().ClickClose();
    }

    void OnClickContinue(GameObject go)
    {
        UIManager.CloseUI("force/ui/msgboxui/msgboxui");
        MsgBoxController.getInstance().ClickOK();
    }

    #endregion


    public override void Destroy()
    {
        base.Destroy();
        // Clearing the handlers leaves the buttons with no callbacks into this destroyed box.
        RemoveEventListener();
        mClose = null;
        mContinue = null;
        mText = null;
    }

    #endregion
}
