using UnityEngine;

/// <summary>
/// Opens the equipment info page for a piece of equipment, on its level-up (1) or gem (2) tab.
/// </summary>
public class EquipmentInfoController : IController
{
	private static EquipmentInfoController _self = null;
	private EquipmentbackData mData = new EquipmentbackData();

	private EquipmentInfoController()
	{
	}

	public static EquipmentInfoController getInstance()
	{
		if (_self == null)
		{
			_self = new EquipmentInfoController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/growupui/equipmentinfoui";
	}

	public void SetEquipmentdata(ItemObject itemdata, int tab)
	{
		mData = new EquipmentbackData();
		mData.itemdata = itemdata;
		mData.tab = tab;
	}

	public EquipmentbackData getEquipmentdata()
	{
		return mData;
	}

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		base.InitUI(new UIEquipmentinfo());
	}
}
