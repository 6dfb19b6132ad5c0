/// <summary>
/// The lottery page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class LotteryController : IController
{
    private static LotteryController _self = null;

    private LotteryController()
    {
    }

    public static LotteryController getInstance()
    {
        if (_self == null)
        {
            _self = new LotteryController();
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
        return "force/ui/lotteryui/lotteryui";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UITop());
    }
}
