/// <summary>
/// The shop page, opened at the tab set by Setflay; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class ShopController : IController
{
    private static ShopController _self = null;
    private int mFlay;
    private VoidDelegate mCloseCallBack;

    private ShopController()
    {
    }

    public static ShopController getInstance()
    {
        if (_self == null)
        {
            _self = new ShopController();
        }
        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return false;
    }

    public override int GetPopEffect()
    {
        return 0;
    }

    public override string GetUIPath()
    {
        return "force/ui/shopui/shopui";
    }

    public void Setflay(int flay)
    {
        mFlay = flay;
    }

    /// <summary>Runs once, when the screen opened next is closed.</summary>
    public void SetCloseCallBack(VoidDelegate callBack)
    {
        mCloseCallBack = callBack;
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UITop());
    }

    public override void DestroyUI()
    {
        bool inited = GetUIInited;
        base.DestroyUI();
        VoidDelegate callBack = mCloseCallBack;
        mCloseCallBack = null;
        if (inited && callBack != null)
        {
            callBack();
        }
    }
}
