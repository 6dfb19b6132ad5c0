/// <summary>
/// The lottery page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class LotteryController : DefaultScreenController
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

    public override string GetUIPath()
    {
        return "force/ui/lotteryui/lotteryui";
    }
}
