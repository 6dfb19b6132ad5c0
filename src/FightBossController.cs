/// <summary>
/// The boss warning (force/ui/fightherosui/bossui), shown when the last wave, the boss's, begins;
/// it closes by itself after 2 s.
/// </summary>
public class FightBossController : IController
{
	private static FightBossController _self = null;

	private FightBossController()
	{
	}

	public static FightBossController getInstance()
	{
		if (_self == null) {
			_self = new FightBossController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/fightherosui/bossui";
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		base.InitUI(new UIBase());
		CSharpEnumerator.Instance.YieldReturn(2f, new VoidDelegate(DestroyUI));
	}
}
