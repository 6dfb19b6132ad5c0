/// <summary>
/// Opens the team formation page. The slot last picked (preItem) is kept here, where the list
/// cards read it; the page and its slots talk through this controller's own events
/// ("ChangeHeroData", "ShowCard", "SetHeroPosition").
/// </summary>
public class TeamFormationController : IController
{
	private static TeamFormationController _self = null;
	private FormationItem mPreItem;

	private TeamFormationController()
	{
	}

	public static TeamFormationController getInstance()
	{
		if (_self == null)
		{
			_self = new TeamFormationController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/teamformationui/teamformationui";
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UITeamFormation());
	}

	public void SetPreItem(FormationItem item)
	{
		mPreItem = item;
	}

	public FormationItem GetPreItem()
	{
		return mPreItem;
	}
}
