/// <summary>
/// The paid revive offer (force/ui/fightherosui/reliveui), opened by FightManager when every hero
/// is dead and no other revive is taken; UIRelive pays for the revive or gives the fight up.
/// </summary>
public class FightReliveController : IController
{
	private static FightReliveController _self = null;

	private FightReliveController()
	{
	}

	public static FightReliveController getInstance()
	{
		if (_self == null) {
			_self = new FightReliveController();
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
		return "force/ui/fightherosui/reliveui";
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UIRelive());
	}
}
