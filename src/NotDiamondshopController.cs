/// <summary>
/// The shop popup of charge type 1, of the kind set by SetType; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class NotDiamondshopController : DefaultPopupController
{
    private static NotDiamondshopController _self = null;
    private int mType;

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

    public override string GetUIPath()
    {
        return "force/ui/notdiamondshopui/notdiamondshopui";
    }

    public void SetType(int type)
    {
        mType = type;
    }
}
