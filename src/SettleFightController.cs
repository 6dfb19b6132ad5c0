/// <summary>
/// The settlement of a fight (force/ui/fightherosui/settleui): win or loss, time, gold and stars.
/// Its close leaves the stage for the main city.
/// </summary>
public class SettleFightController : IController
{
	private static SettleFightController _self = null;
	private SettleFightData mData;

	private SettleFightController()
	{
	}

	public static SettleFightController getInstance()
	{
		if (_self == null) {
			_self = new SettleFightController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override bool GetPop()
	{
		return true;
	}

	public override string GetUIPath()
	{
		return "force/ui/fightherosui/settleui";
	}

	public void SetFgihtData(SettleFightData data)
	{
		mData = data;
	}

	public SettleFightData GetFightData()
	{
		return mData;
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UISettleFight());
	}

	/// <summary>The main city is loaded: SwitchLevel unloads the stage and closes this screen.</summary>
	public void LeaveFight()
	{
		SwitchLevel.LoadLevel("Main");
	}
}
