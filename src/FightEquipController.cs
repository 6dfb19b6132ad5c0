using UnityEngine;

/// <summary>
/// The equipment reward of the second tutorial fight: SetData (IController's) names the equipment,
/// InitUI shows it. The guide grants the item when the screen's button is clicked.
/// </summary>
public class FightEquipController : IController
{
	private static FightEquipController _self = null;

	private FightEquipController()
	{
	}

	public static FightEquipController getInstance()
	{
		if (_self == null)
		{
			_self = new FightEquipController();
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

	public override int GetPopEffect()
	{
		return 1;
	}

	public override string GetUIPath()
	{
		return "force/ui/fightequipui/fightequipui";
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIFightEquip());
	}
}
