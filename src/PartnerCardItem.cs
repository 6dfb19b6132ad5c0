using System.Collections;
using UnityEngine;

/// <summary>
/// A partner class card of the formation page's list (the classes owned, but the one in use). Its
/// button takes the class into use, saves it and sends "SetHeroPosition" with [5, occ].
/// </summary>
public class PartnerCardItem : UIDragItem
{
	public int data;
	private GameObject mFormationBtn;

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
		mFormationBtn = ds.FindChild("btn").gameObject;
		OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(data);
		ds.FindChild("name").GetComponent<UILabel>().text = occData.name;
		FormationCard.SetCard(ds, occData.quality, occData.modelicon);
		UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
	}

	private void FormationEvent(GameObject go)
	{
		ServiceManager.ServiceScene.GetMainRole().SetOcc(data);
		ArrayList args = new ArrayList();
		args.Add(5);
		args.Add(data);
		TeamFormationController.getInstance().DispatchEvent("SetHeroPosition", args);
	}

	public override void OnDestroy()
	{
		if (isSpawn)
		{
			UIEventListener.Get(mFormationBtn).onClick = null;
			mFormationBtn = null;
		}
		base.OnDestroy();
	}
}
