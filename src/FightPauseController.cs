/// <summary>
/// The pause menu of a fight (force/ui/fightherosui/pauseui), opened by the HUD's pause button once
/// the game is paused; UIPause continues or gives the fight up.
/// </summary>
public class FightPauseController : IController
{
	private static FightPauseController _self = null;

	private FightPauseController()
	{
	}

	public static FightPauseController getInstance()
	{
		if (_self == null) {
			_self = new FightPauseController();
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
		return "force/ui/fightherosui/pauseui";
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UIPause());
	}
}
