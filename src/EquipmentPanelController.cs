using UnityEngine;

/// <summary>
/// The grow-up page's equipment list: the free weapons (type 1) or armour (type 2); putting one
/// on gives it to the hero set with SetEquipmentData and sends "Event_SetHeroEquip".
/// </summary>
public class EquipmentPanelController : IController
{
	private static EquipmentPanelController _self = null;
	private int mType;
	private NpcObject mNpc;

	private EquipmentPanelController()
	{
	}

	public static EquipmentPanelController getInstance()
	{
		if (_self == null)
		{
			_self = new EquipmentPanelController();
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
		return "force/ui/growupui/equipmentpanelui";
	}

	public void SetEquipmentData(int type, NpcObject npc)
	{
		mType = type;
		mNpc = npc;
	}

	public int GetEquipmentType()
	{
		return mType;
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIEquipmentPanel());
	}

	/// <summary>Puts the piece on the hero, closes the list and tells the pages.</summary>
	public void Equip(ItemObject item)
	{
		if (mType == 1)
		{
			ServiceManager.ServiceScene.GetMainRole().SetHeroWeapon(mNpc, item);
		}
		else
		{
			ServiceManager.ServiceScene.GetMainRole().SetHeroEquitment(mNpc, item);
		}
		UIManager.CloseUI(GetUIPath());
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_SetHeroEquip", mType);
	}
}
