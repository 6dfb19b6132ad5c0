using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of the player's pieces: a row a piece, copied from "content/CC/list/item" and named by
/// its place in the list, with a button that picks it; "content/CC/btnclose" closes the list.
/// </summary>
public abstract class UIItemList : UIBase
{
	private GameObject mClose;
	private List<ItemObject> mItems;

	protected abstract List<ItemObject> GetItems();

	protected abstract void SetRow(Transform row, ItemObject item);

	protected abstract void OnPick(ItemObject item);

	public override void OnInit()
	{
		base.OnInit();
		mClose = transform.FindChild("content/CC/btnclose").gameObject;
		UIEventListener.Get(mClose).onClick = OnClickClose;
		Transform list = transform.FindChild("content/CC/list");
		GameObject template = list.FindChild("item").gameObject;
		mItems = GetItems();
		for (int i = 0; i < mItems.Count; i++)
		{
			GameObject row = GameObjectTool.Instantiate(template);
			row.name = i.ToString();
			row.transform.parent = list;
			row.transform.localPosition = new Vector3(0f, -100f * i, 0f);
			row.transform.localScale = Vector3.one;
			row.SetActive(true);
			SetRow(row.transform, mItems[i]);
			UIEventListener.Get(row.transform.FindChild("btn").gameObject).onClick = OnClickItem;
		}
	}

	/// <summary>The button's row is named by its piece's place in the list.</summary>
	private void OnClickItem(GameObject go)
	{
		OnPick(mItems[int.Parse(go.transform.parent.name)]);
	}

	private void OnClickClose(GameObject go)
	{
		UIManager.CloseUI(UIPath);
	}

	public override void Destroy()
	{
		UIEventListener.Get(mClose).onClick = null;
		base.Destroy();
	}
}
