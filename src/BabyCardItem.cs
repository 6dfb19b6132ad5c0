using UnityEngine;

/// <summary>
/// A baby card of the formation page's list (the babies on sale). A baby the player owns can be
/// put in slot 4: the button saves it and sends "SetHeroPosition" with [4, baby]; on a baby not
/// owned the button is hidden.
/// </summary>
public class BabyCardItem : FormationCard
{
	public BabyShopData data;
	private NpcObject mNpc;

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
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.id);
		ds.FindChild("name").GetComponent<UILabel>().text = heroData.name;
		SetCard(heroData.quality, heroData.modelicon);
		mFormationBtn.SetActive(mNpc != null);
	}

	protected override void FormationEvent(GameObject go)
	{
		SetHeroPosition(mNpc);
	}
}
