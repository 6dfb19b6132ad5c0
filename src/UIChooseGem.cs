using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem chooser: a row a free gem (name, what it adds, picture) with a button that sets it.
/// </summary>
public class UIChooseGem : UIItemList
{
	protected override List<ItemObject> GetItems()
	{
		List<ItemObject> gems = new List<ItemObject>();
		foreach (ItemObject gem in ServiceManager.ServiceScene.GetMainRole().GetItemsByType(5))
		{
			if (gem.equipitemid == 0)
			{
				gems.Add(gem);
			}
		}
		return gems;
	}

	protected override void SetRow(Transform row, ItemObject gem)
	{
		PropData data = (PropData)ConfigManager.Instance.ItemsConfigClass.GetItemData(gem.itemid);
		row.FindChild("name").GetComponent<UILabel>().text = data.name;
		row.FindChild("num").GetComponent<UILabel>().text = "+" + data.value;
		row.FindChild("pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(data.subtype);
	}

	protected override void OnPick(ItemObject gem)
	{
		ChooseGemController.getInstance().ChooseGem(gem);
	}
}
