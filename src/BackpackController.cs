/// <summary>
/// The backpack page; its own screen is not in this code, so it opens as a top-bar page.
/// </summary>
public class BackpackController : IController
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
        return "force/ui/backpackui/backpackui";
    }

    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UITop());
    }
}
