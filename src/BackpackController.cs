/// <summary>
/// The backpack page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class BackpackController : DefaultScreenController
{
    private static BackpackController _self = null;

    private BackpackController()
    {
    }

    public static BackpackController getInstance()
    {
        if (_self == null)
        {
            _self = new BackpackController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/backpackui/backpackui";
    }
}
