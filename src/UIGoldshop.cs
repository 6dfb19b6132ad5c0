/*
 * Builds the gold shop window. On init it finds the scroll view, scroll bar and close buttons,
 * clones a hidden template row once for each gold shop id from config, and wraps each clone in a
 * goldshop item. Scrolling shows or hides effects on the first two rows according to the scroll
 * bar value. Both close buttons close the window through its UIPath.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGoldshop : UIBase
{
	private UIScrollView mScrollView;
	private UIScrollBar mScrollBar;
	private GameObject mBgCloseBtn = null;
	private GameObject mCloseBtn = null;
	private Transform mGoldItem;
	private GameObject mGoldLi;

	private List<goldshop> mGoldShopList = null;

	public override void OnInit()
	{
		base.OnInit();
		Init();
	}

	private void Init()
	{
		mScrollView = transform.FindChild ("content/CC/content/ItemList").GetComponent<UIScrollView> ();
		SetSortOrder (mScrollView.panel);
		mScrollBar = transform.FindChild ("content/CC/content/dropdown").GetComponent<UIScrollBar> ();
		// The scroll bar starts at 0 so that ScrollBarValue begins with both row effects visible.
		mScrollBar.value = 0f;
		mBgCloseBtn = transform.FindChild("bg").gameObject;
		mCloseBtn = transform.FindChild("content/CC/content/btn/closebtn").gameObject;
		mGoldItem = transform.FindChild ("content/CC/content/ItemList/uiGrid");
		mGoldLi = transform.FindChild ("content/CC/content/one").gameObject;

		mGoldShopList = new List<goldshop>();
		GoldItem ();
		mScrollView.onMomentumMove += ScrollBarValue;
		RisEventListener();
	}

	// 设置条
	private void GoldItem()
	{
		List<int> allGoldShopId = ConfigManager.Instance.MoneyConfigClass.GetAllGoldShopId();
		for(int i = 0; i < allGoldShopId.Count; i++)
		{
			// Rows are laid out along x, 250 units apart, so row 2 sits at x 500. Each clone is
			// named by its index, which ScrollBarValue uses to find rows '0' and '1'.
			int GoldShopItemHeight = 250;
			GameObject itemGo = GameObject.Instantiate(mGoldLi) as GameObject;
			itemGo.SetActive (true);
			itemGo.name = i + "";
			Vector3 tempV = new Vector3(i * GoldShopItemHeight, 0, 0);
			// The parent is set before localPosition and localScale so that both are relative to
			// the grid.
			itemGo.transform.parent = mGoldItem;
			itemGo.transform.localPosition = tempV;
			itemGo.transform.localScale = Vector3.one;
			goldshop goldShop = goldshop.CreateGold (allGoldShopId [i], itemGo);
			mGoldShopList.Add (goldShop);
		}
	}

	private void ScrollBarValue()
	{
		// Row 0's effect shows only while the value is at most 0.2, and row 1's while it is at
		// most 0.7; a value of 0.5 hides row 0's effect and keeps row 1's. At least two rows must
		// exist.
		if (mScrollBar.value > 0.2f) {
			mScrollView.transform.FindChild ("uiGrid/0/effect").gameObject.SetActive (false);
			if (mScrollBar.value > 0.7) {
				mScrollView.transform.FindChild ("uiGrid/1/effect").gameObject.SetActive (false);
			} else {
				mScrollView.transform.FindChild ("uiGrid/1/effect").gameObject.SetActive (true);
			}
		} else {
			mScrollView.transform.FindChild ("uiGrid/0/effect").gameObject.SetActive (true);
			mScrollView.transform.FindChild ("uiGrid/1/effect").gameObject.SetActive (true);
		}
	}

	public void PlayBuySuccessedSound()
	{
		AudioSource playAudio =  transform.FindChild("content/CC").GetComponent<AudioSource>();
		// Plays only when an AudioSource is present and the sound setting returns 1, with a
		// 0.2-second delay.
		if(playAudio != null && IHelp.GetSound () == 1)
		{
			playAudio.PlayDelayed(0.2f);
		}
	}

	#region RisEventListener

	private void RisEventListener()
	{
		UIEventListener.Get(mBgCloseBtn).onClick = CloseBtn;
		UIEventListener.Get(mCloseBtn).onClick = CloseBtn;
	}

	private void RemoveListener()
	{
		UIEventListener.Get(mBgCloseBtn).onClick = null;
		UIEventListener.Get(mCloseBtn).onClick = null;
	}

	private void CloseBtn(GameObject gO)
	{
		UIManager.CloseUI (UIPath);
	}

	#endregion

	public override void Destroy()
	{
		// Each item is torn down and its slot nulled before the close handlers are cleared and the
		// base teardown runs.
		for(int i=0;i<mGoldShopList.Count;i++)
		{
			mGoldShopList[i].OnDestroy();
			mGoldShopList[i] = null;
		}
		RemoveListener();
		base.Destroy();
	}

}
