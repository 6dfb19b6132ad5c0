using UnityEngine;

/// <summary>
/// The message box: a text with continue and close, each closing the box and then running its callback.
/// </summary>
public class MsgBoxController : IController
{
    private static MsgBoxController _self = null;
    private string mContent = string.Empty;
    private VoidDelegate mOK;
    private VoidDelegate mCancel;

    private MsgBoxController()
    {
    }

    public static MsgBoxController getInstance()
    {
        if (_self == null)
        {
            _self = new MsgBoxController();
        }
        return _self;
    }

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

    public override string GetUIPath()
    {
        return "force/ui/msgboxui/msgboxui";
    }

    public void SetContent(string content, VoidDelegate ok, VoidDelegate cancel)
    {
        mContent = content;
        mOK = ok;
        mCancel = cancel;
    }

    public string GetContent()
    {
        return mContent;
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UIMsgBox());
    }

    public void ClickOK()
    {
        Answer(mOK);
    }

    public void ClickClose()
    {
        Answer(mCancel);
    }

    /// <summary>Forgets both callbacks before running one, so that it may set up the next box.</summary>
    private void Answer(VoidDelegate callBack)
    {
        mOK = null;
        mCancel = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
