/*
 * Fills the dialog from MaxUpgradeController. Open type 1 reads its hero and the hero config, and
 * any other type reads its item and the equipment config. The dialog shows the name, the current
 * and max level and a fixed price. OK and close are handed back to the controller, which decides
 * what follows, and Destroy clears both delegates.
 */
using UnityEngine;

/// <summary>
/// The max level-up dialog: the hero's or item's name and level, the price and OK / close.
/// </summary>
public class UIMaxUpgrade : UIBase
{
	private GameObject mOK;
	private GameObject mClose;

	public override void OnInit()
	{
		base.OnInit();
		mOK = transform.FindChild("content/CC/btnok").gameObject;
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		MaxUpgradeController controller = MaxUpgradeController.getInstance();
		string name;
		string level;
		int cost;
		string levelformal = TextItemManager.getInstance().GetText("levelformal2");
		// The prices are the ones the pages charge: 499 for a hero, 399 for equipment.
		if (controller.GetOpenType() == 1)
		{
			NpcObject npc = controller.GetNpcdata();
			HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId);
			name = data.name;
			// The format gets the current and the max level, for example npc.level 12 and levelmax
			// 60 give the arguments 12 and 60.
			level = string.Format(levelformal, npc.level, data.levelmax);
			cost = 499;
		}
		else
		{
			ItemObject item = controller.GetItemdata();
			// The cast needs the item's config entry to be EquitmentData; any other entry type
			// throws InvalidCastException.
			EquitmentData data = (EquitmentData)ConfigManager.Instance.ItemsConfigClass.GetItemData(item.itemid);
			name = data.name;
			// addlevel counts from 0, so addlevel 4 is shown as level 5.
			level = string.Format(levelformal, item.addlevel + 1, data.levelmax);
			cost = 399;
		}
		transform.FindChild("content/CC/name").GetComponent<UILabel>().text = name;
		transform.FindChild("content/CC/level").GetComponent<UILabel>().text = level;
		// The price is set into the cost_hint_formation1 text.
		transform.FindChild("content/CC/txt").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("cost_hint_formation1"), cost);
		UIEventListener.Get(mOK).onClick = OnClickOK;
		UIEventListener.Get(mClose).onClick = OnClickClose;
	}

	private void OnClickOK(GameObject go)
	{
		MaxUpgradeController.getInstance().ClickOK();
	}

	private void OnClickClose(GameObject go)
	{
		MaxUpgradeController.getInstance().ClickClose();
	}

	public override void Destroy()
	{
		UIEventListener.Get(mOK).onClick = null;
		UIEventListener.Get(mClose).onClick = null;
		base.Destroy();
	}
}
