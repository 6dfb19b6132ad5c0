/// <summary>
/// The diamond shop popup; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class DiamondShopController : DefaultPopupController
{
    private static DiamondShopController _self = null;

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

    public override string GetUIPath()
    {
        return "force/ui/diamondshopui/diamondshopui";
    }
}
