/// <summary>
/// The compose page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class ComposeController : DefaultScreenController
{
    private static ComposeController _self = null;

    private ComposeController()
    {
    }

    public static ComposeController getInstance()
    {
        if (_self == null)
        {
            _self = new ComposeController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/composeui/composeui";
    }
}
