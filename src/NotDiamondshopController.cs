/// <summary>
/// The shop popup of charge type 1, of the kind set by SetType; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class NotDiamondshopController : IController
{
    private static NotDiamondshopController _self = null;
    private int mType;
    private VoidDelegate mCloseCallBack;

    private NotDiamondshopController()
    {
    }

    public static NotDiamondshopController getInstance()
    {
        if (_self == null)
        {
            _self = new NotDiamondshopController();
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
        return "force/ui/notdiamondshopui/notdiamondshopui";
    }

    public void SetType(int type)
    {
        mType = type;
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
