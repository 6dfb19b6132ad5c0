using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment list of the grow-up page: a row a free piece (name, level, picture) with a
/// button that puts it on.
/// </summary>
public class UIEquipmentPanel : UIBase
{
	private GameObject mClose;
	private List<ItemObject> mItems;

	public override void OnInit()
	{
		base.OnInit();
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		UIEventListener.Get(mClose).onClick = OnClickClose;
		Transform list = transform.FindChild("content/CC/list");
		GameObject template = list.FindChild("item").gameObject;
		string levelformal = TextItemManager.getInstance().GetText("levelformal1");
		mItems = new List<ItemObject>();
		foreach (ItemObject item in ServiceManager.ServiceScene.GetMainRole().GetEquipsByType(EquipmentPanelController.getInstance().GetEquipmentType()))
		{
			if (item.equipheroid == 0)
			{
				mItems.Add(item);
			}
		}
		for (int i = 0; i < mItems.Count; i++)
		{
			ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItems[i].itemid);
			GameObject row = GameObjectTool.Instantiate(template);
			row.name = i.ToString();
			row.transform.parent = list;
			row.transform.localPosition = new Vector3(0f, -100f * i, 0f);
			row.transform.localScale = Vector3.one;
			row.SetActive(true);
			row.transform.FindChild("name").GetComponent<UILabel>().text = data.name;
			row.transform.FindChild("level").GetComponent<UILabel>().text = string.Format(levelformal, mItems[i].addlevel + 1);
			row.transform.FindChild("pic").GetComponent<AsynTexture>().SetData(data.icon, Vector3.one);
			UIEventListener.Get(row.transform.FindChild("btn").gameObject).onClick = OnClickEquip;
		}
	}

	/// <summary>The button's row is named by its piece's place in the list.</summary>
	private void OnClickEquip(GameObject go)
	{
		EquipmentPanelController.getInstance().Equip(mItems[int.Parse(go.transform.parent.name)]);
	}

	private void OnClickClose(GameObject go)
	{
		UIManager.CloseUI(EquipmentPanelController.getInstance().GetUIPath());
	}

	public override void Destroy()
	{
		UIEventListener.Get(mClose).onClick = null;
		base.Destroy();
	}
}
