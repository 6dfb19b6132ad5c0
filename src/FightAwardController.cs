/// <summary>
/// The stage's award notice (force/ui/fightherosui/fightawardui), shown over the settlement of a
/// won stage whose show_award is set; SetId keeps which award it is.
/// </summary>
public class FightAwardController : IController
{
	private static FightAwardController _self = null;
	private int mId;

	private FightAwardController()
	{
	}

	public static FightAwardController getInstance()
	{
		if (_self == null) {
			_self = new FightAwardController();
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
		return "force/ui/fightherosui/fightawardui";
	}

	public void SetId(int id)
	{
		mId = id;
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UIBase());
	}
}
