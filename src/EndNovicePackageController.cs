/// <summary>
/// The end-of-game pack popup; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class EndNovicePackageController : IController
{
    private static EndNovicePackageController _self = null;
    private VoidDelegate mCloseCallBack;

    private EndNovicePackageController()
    {
    }

    public static EndNovicePackageController getInstance()
    {
        if (_self == null)
        {
            _self = new EndNovicePackageController();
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
        return "force/ui/endnovicepackage/endnovicepackage";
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
