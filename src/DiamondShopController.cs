/// <summary>
/// The diamond shop popup; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class DiamondShopController : IController
{
    private static DiamondShopController _self = null;
    private VoidDelegate mCloseCallBack;

    private DiamondShopController()
    {
    }

    public static DiamondShopController getInstance()
    {
        if (_self == null)
        {
            _self = new DiamondShopController();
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
        return "force/ui/diamondshopui/diamondshopui";
    }

    /// <summary>Runs once, when the screen opened next is closed.</summary>
    public void SetCloseCallBack(VoidDelegate callBack)
    {
        mCloseCallBack = callBack;
    }

    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UIBaseTips());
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
