/// <summary>
/// The partner detail popup for the data (SetData) set before InitUi; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class PartnerDetailController : DefaultPopupController
{
    private static PartnerDetailController _self = null;

    private PartnerDetailController()
    {
    }

    public static PartnerDetailController getInstance()
    {
        if (_self == null)
        {
            _self = new PartnerDetailController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/detailui/partnerdetailui";
    }
}
