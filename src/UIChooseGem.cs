using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem chooser: a row a free gem (name, what it adds, picture) with a button that sets it.
/// </summary>
public class UIChooseGem : UIBase
{
	private GameObject mClose;
	private List<ItemObject> mGems;

	public override void OnInit()
	{
		base.OnInit();
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		UIEventListener.Get(mClose).onClick = OnClickClose;
		Transform list = transform.FindChild("content/CC/list");
		GameObject template = list.FindChild("item").gameObject;
		mGems = new List<ItemObject>();
		foreach (ItemObject gem in ServiceManager.ServiceScene.GetMainRole().GetItemsByType(5))
		{
			if (gem.equipitemid == 0)
			{
				mGems.Add(gem);
			}
		}
		for (int i = 0; i < mGems.Count; i++)
		{
			PropData data = (PropData)ConfigManager.Instance.ItemsConfigClass.GetItemData(mGems[i].itemid);
			GameObject row = GameObjectTool.Instantiate(template);
			row.name = i.ToString();
			row.transform.parent = list;
			row.transform.localPosition = new Vector3(0f, -100f * i, 0f);
			row.transform.localScale = Vector3.one;
			row.SetActive(true);
			row.transform.FindChild("name").GetComponent<UILabel>().text = data.name;
			row.transform.FindChild("num").GetComponent<UILabel>().text = "+" + data.value;
			row.transform.FindChild("pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(data.subtype);
			UIEventListener.Get(row.transform.FindChild("btn").gameObject).onClick = OnClickGem;
		}
	}

	/// <summary>The button's row is named by its gem's place in the list.</summary>
	private void OnClickGem(GameObject go)
	{
		ChooseGemController.getInstance().ChooseGem(mGems[int.Parse(go.transform.parent.name)]);
	}

	private void OnClickClose(GameObject go)
	{
		UIManager.CloseUI(ChooseGemController.getInstance().GetUIPath());
	}

	public override void Destroy()
	{
		UIEventListener.Get(mClose).onClick = null;
		base.Destroy();
	}
}
