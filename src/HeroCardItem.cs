using System.Collections;
using UnityEngine;

/// <summary>
/// A hero card of the formation page's list (heroes not in the team). Its button puts the hero in
/// the slot picked, saves it and sends "SetHeroPosition" with [slot, hero].
/// </summary>
public class HeroCardItem : UIDragItem
{
	public NpcObject data;
	private GameObject mFormationBtn;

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
		mFormationBtn = ds.FindChild("btn").gameObject;
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
		ds.FindChild("name").GetComponent<UILabel>().text = heroData.name;
		ds.FindChild("level").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("levelformal1"), data.level);
		FormationCard.SetCard(ds, heroData.quality, heroData.modelicon);
		UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
	}

	private void FormationEvent(GameObject go)
	{
		int position = TeamFormationController.getInstance().GetPreItem().Position;
		ServiceManager.ServiceScene.GetMainRole().SetHeroFormation(data, position);
		ArrayList args = new ArrayList();
		args.Add(position);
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
