using System.Collections;
using UnityEngine;

/// <summary>
/// A baby card of the formation page's list (the babies on sale). A baby the player owns can be
/// put in slot 4: the button saves it and sends "SetHeroPosition" with [4, baby]; on a baby not
/// owned the button is hidden.
/// </summary>
public class BabyCardItem : UIDragItem
{
	public BabyShopData data;
	private NpcObject mNpc;
	private GameObject mFormationBtn;

	public static BabyCardItem CreatItem(BabyShopData _data, DragItemData _parameter)
	{
		BabyCardItem item = new BabyCardItem();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}

	public override void Init()
	{
		base.Init();
		mNpc = ServiceManager.ServiceScene.GetMainRole().GetBabyNpc(data.id);
		mFormationBtn = ds.FindChild("btn").gameObject;
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.id);
		ds.FindChild("name").GetComponent<UILabel>().text = heroData.name;
		FormationCard.SetCard(ds, heroData.quality, heroData.modelicon);
		mFormationBtn.SetActive(mNpc != null);
		UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
	}

	private void FormationEvent(GameObject go)
	{
		int position = TeamFormationController.getInstance().GetPreItem().Position;
		ServiceManager.ServiceScene.GetMainRole().SetHeroFormation(mNpc, position);
		ArrayList args = new ArrayList();
		args.Add(position);
		args.Add(mNpc);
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
