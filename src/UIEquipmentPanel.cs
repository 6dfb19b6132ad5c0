using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment list of the grow-up page: a row a free piece (name, level, picture) with a
/// button that puts it on.
/// </summary>
public class UIEquipmentPanel : UIItemList
{
	protected override List<ItemObject> GetItems()
	{
		List<ItemObject> items = new List<ItemObject>();
		foreach (ItemObject item in ServiceManager.ServiceScene.GetMainRole().GetEquipsByType(EquipmentPanelController.getInstance().GetEquipmentType()))
		{
			if (item.equipheroid == 0)
			{
				items.Add(item);
			}
		}
		return items;
	}

	protected override void SetRow(Transform row, ItemObject item)
	{
		ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(item.itemid);
		row.FindChild("name").GetComponent<UILabel>().text = data.name;
		row.FindChild("level").GetComponent<UILabel>().text = string.Format(TextItemManager.getInstance().GetText("levelformal1"), item.addlevel + 1);
		row.FindChild("pic").GetComponent<AsynTexture>().SetData(data.icon, Vector3.one);
	}

	protected override void OnPick(ItemObject item)
	{
		EquipmentPanelController.getInstance().Equip(item);
	}
}
