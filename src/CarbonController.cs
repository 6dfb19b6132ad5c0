/// <summary>
/// The main city's fight button: a page (force/ui/carbonui/carbonui, under the top bar) listing the
/// stages of the missions that the save has reached; a stage's button starts its fight.
/// </summary>
public class CarbonController : IController
{
	private static CarbonController _self = null;

	private CarbonController()
	{
	}

	public static CarbonController getInstance()
	{
		if (_self == null) {
			_self = new CarbonController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/carbonui/carbonui";
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UICarbon());
	}

	/// <summary>
	/// The stage is set for the fight, the return to the main city is marked to reopen this page, and
	/// the stage's map is loaded.
	/// </summary>
	public void StartFight(int chapter, int section)
	{
		SubMissionData data = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(chapter, section);
		FightManager.GetInstance().SetCarbon(0, chapter, section);
		FightManager.GetInstance().SetPve(true);
		SwitchLevel.LoadLevel(data.map);
	}
}
