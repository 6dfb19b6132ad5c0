/// <summary>
/// The novice gift pack popup ("UI Root/novicepackage(Clone)" while open); its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class NovicePackageController : DefaultPopupController
{
    private static NovicePackageController _self = null;

    private NovicePackageController()
    {
    }

    public static NovicePackageController getInstance()
    {
        if (_self == null)
        {
            _self = new NovicePackageController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/novicepackage/novicepackage";
    }
}
