using UnityEngine;

/// <summary>
/// A partner class card of the formation page's list (the classes owned, but the one in use). Its
/// button takes the class into use, saves it and sends "SetHeroPosition" with [5, occ].
/// </summary>
public class PartnerCardItem : FormationCard
{
	public int data;

	public static PartnerCardItem CreatItem(int _data, DragItemData _parameter)
	{
		PartnerCardItem item = new PartnerCardItem();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}

	public override void Init()
	{
		base.Init();
		OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(data);
		ds.FindChild("name").GetComponent<UILabel>().text = occData.name;
		SetCard(occData.quality, occData.modelicon);
	}

	protected override void FormationEvent(GameObject go)
	{
		ServiceManager.ServiceScene.GetMainRole().SetOcc(data);
		DispatchPosition(5, data);
	}
}
