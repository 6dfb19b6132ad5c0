/// <summary>
/// The end-of-game pack popup; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class EndNovicePackageController : DefaultPopupController
{
    private static EndNovicePackageController _self = null;

    private EndNovicePackageController()
    {
    }

    public static EndNovicePackageController getInstance()
    {
        if (_self == null)
        {
            _self = new EndNovicePackageController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/endnovicepackage/endnovicepackage";
    }
}
