using UnityEngine;

/// <summary>
/// A hero card of the formation page's list (heroes not in the team). Its button puts the hero in
/// the slot picked, saves it and sends "SetHeroPosition" with [slot, hero].
/// </summary>
public class HeroCardItem : FormationCard
{
	public NpcObject data;

	public static HeroCardItem CreatItem(NpcObject _data, DragItemData _parameter)
	{
		HeroCardItem item = new HeroCardItem();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}

	public override void Init()
	{
		base.Init();
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
		ds.FindChild("name").GetComponent<UILabel>().text = heroData.name;
		ds.FindChild("level").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("levelformal1"), data.level);
		SetCard(heroData.quality, heroData.modelicon);
	}

	protected override void FormationEvent(GameObject go)
	{
		SetHeroPosition(data);
	}
}
