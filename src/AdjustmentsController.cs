/// <summary>
/// The settings popup; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class AdjustmentsController : DefaultPopupController
{
    private static AdjustmentsController _self = null;

    private AdjustmentsController()
    {
    }

    public static AdjustmentsController getInstance()
    {
        if (_self == null)
        {
            _self = new AdjustmentsController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/adjustmentsui/adjustmentsui";
    }
}
