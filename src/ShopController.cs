/// <summary>
/// The shop page, opened at the tab set by Setflay; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class ShopController : DefaultScreenController
{
    private static ShopController _self = null;
    private int mFlay;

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

    public override string GetUIPath()
    {
        return "force/ui/shopui/shopui";
    }

    public void Setflay(int flay)
    {
        mFlay = flay;
    }
}
