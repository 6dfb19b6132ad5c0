/// <summary>
/// The item detail popup for the type and data (SetData) set before InitUi; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class PropDetailController : DefaultPopupController
{
    private static PropDetailController _self = null;
    private int mType;

    private PropDetailController()
    {
    }

    public static PropDetailController getInstance()
    {
        if (_self == null)
        {
            _self = new PropDetailController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/detailui/propdetailui";
    }

    public void SetType(int type)
    {
        mType = type;
    }
}
