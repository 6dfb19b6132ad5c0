/// <summary>
/// The compose page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class ComposeController : IController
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
        return "force/ui/composeui/composeui";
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
