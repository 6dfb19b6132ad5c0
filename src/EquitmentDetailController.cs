/// <summary>
/// The equipment detail popup for the type and data (SetData) set before InitUi; its own screen is not in this code, so it opens as a popup that closes on its mask.
/// </summary>
public class EquitmentDetailController : DefaultPopupController
{
    private static EquitmentDetailController _self = null;
    private int mType;

    private EquitmentDetailController()
    {
    }

    public static EquitmentDetailController getInstance()
    {
        if (_self == null)
        {
            _self = new EquitmentDetailController();
        }
        return _self;
    }

    public override string GetUIPath()
    {
        return "force/ui/detailui/equitmentdetailui";
    }

    public void SetType(int type)
    {
        mType = type;
    }

    public new void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(new UIEquitmentDetail(mType == 1 ? GetData() as ItemObject : null));
    }
}
