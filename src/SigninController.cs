using UnityEngine;

/// <summary>
/// Opens the daily sign-in popup (UISignin), whose rows claim today's rewards as they are built;
/// ShowSignEffect shows each reward claimed.
/// </summary>
public class SigninController : IController
{
    private static SigninController _self = null;
    public static SigninController getInstance()
    {
        if (_self == null)
        {
            _self = new SigninController();
        }
        return _self;
    }
    private UISignin mUI;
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
        return "force/ui/signinui/signinui";
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        mUI = new UISignin();
        base.InitUI(mUI);
    }

    public void ShowSignEffect(AsynTexture texture, string name)
    {
        if (mUI != null)
        {
            mUI.ShowEffect(texture, name);
        }
    }
}
