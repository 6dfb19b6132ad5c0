/// <summary>
/// The hero detail popup for the type and data (SetData) set before InitUi; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class HeroDetailController : DefaultPopupController
{
    private static HeroDetailController _self = null;
    private int mType;

    private HeroDetailController()
    {
    }

    public static HeroDetailController getInstance()
    {
        if (_self == null)
        {
            _self = new HeroDetailController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/detailui/herodetailui";
    }

    public void SetType(int type)
    {
        mType = type;
    }
}
