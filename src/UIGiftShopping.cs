/*
 * Builds the gift shop screen. For every gift-shop id in the charge-shop config it creates one tab
 * item and one info panel, and stores each in a dictionary keyed by the id's string form. The tab
 * saved in the controller selects the first pair. ChangeTab and ChangeInfo both listen for
 * "GiftShopChangeTab", so one tab click switches the highlighted tab and the visible panel
 * together. The current tab and panel are kept in fields, so only the previous selection needs to
 * be switched off. Destroy removes the listeners and tears the items down in id-list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGiftShopping : UIBase
{
    private UIScrollView mScrollerViewTab;
    private UIScrollBar mScrollerBarTab;
    private Transform mScrollerViewInfo;
    private GameObject mClose;

    private Transform mTabParent;
    private GameObject mTabItem;
    private Transform mInfoParent;
    private GameObject mInfoItem;

    public Dictionary<string, GiftTabItem> mGIftTabItems;
    public Dictionary<string, GiftInfoItem> mGIftInfoItems;

    private GiftTabItem mGiftTabItem;
    private GiftInfoItem mGiftInfoItem;

    /// <summary>
    /// The list order sets the tab order and the vertical positions, and Destroy walks it again to
    /// rebuild the dictionary keys.
    /// </summary>
    private List<int> mIdList;

    int mTabNum;

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    private void Init()
    {
        mScrollerViewTab = transform.FindChild("content/CC/content/tab/itemlist").GetComponent<UIScrollView>();
        SetSortOrder(mScrollerViewTab.panel);
        mScrollerViewInfo = transform.FindChild("content/CC/content/info/itemlist");

        mTabParent = mScrollerViewTab.transform.FindChild("uigrid/gifttab");
        mTabItem = mTabParent.FindChild("tab").gameObject;
        mInfoParent = mScrollerViewInfo.transform.FindChild("uigrid");
        mInfoItem = mInfoParent.FindChild("giftinfo").gameObject;

        mClose = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;

        mIdList = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();

        mGIftTabItems = new Dictionary<string, GiftTabItem>();
        mGIftInfoItems = new Dictionary<string, GiftInfoItem>();

        InitTabList();
        InitInfoList();

        // ChangeTab and ChangeInfo call ToString on this value and use it as a key, so it must be
        // one of the listed gift-shop ids; any other value throws KeyNotFoundException.
        mTabNum = GiftShoppingController.getInstance().GetGiftShopTab();

        ChangeTab(mTabNum);
        ChangeInfo(mTabNum);

        RisEventListener();
    }

    private void InitTabList()
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            // Each tab sits 85 units below the one before, so index 2 gets a local y of -170.
            float offY = -85f;

            GiftTabItem tabItem = null;
            DragItemData data1 = new DragItemData();
            data1.position = new Vector3(0f, i * offY, 0f);
            data1.scale = Vector3.one;
            data1.parent = mTabParent;
            data1.root = mTabItem;
            data1.index = mIdList[i];
            tabItem = GiftTabItem.CreateItem(mIdList[i], data1);
            // Dictionary.Add throws on a duplicate key, so the config must list each gift-shop id
            // only once.
            mGIftTabItems.Add(mIdList[i].ToString(),tabItem);
        }
    }

    private void InitInfoList()
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            GameObject _item = GameObjectTool.Instantiate(mInfoItem) as GameObject;
            _item.SetActive(true);
            _item.name = mIdList[i] + "";
            // All info panels share local position zero and stack on top of each other; ChangeInfo
            // picks one with Activetrue and hides the previous one with Activefalse.
            Vector3 pos = new Vector3(0f, 0f, 0f);
            _item.transform.parent = mInfoParent;
            _item.transform.localPosition = pos;
            _item.transform.localScale = Vector3.one;
			GiftInfoItem _giftInfoItem = GiftInfoItem.CreateItem (mIdList[i], _item);
			mGIftInfoItems.Add (mIdList[i].ToString(), _giftInfoItem);
        }
    }

    private void RisEventListener()
    {
        // Both handlers are registered under the same event name, so one dispatch updates the tab
        // and the info panel together.
        GiftShoppingController.getInstance().AddEventListener("GiftShopChangeTab", ChangeTab);
        GiftShoppingController.getInstance().AddEventListener("GiftShopChangeTab", ChangeInfo);
        UIEventListener.Get(mClose.gameObject).onClick = CloseUI;
    }

    private void RemoveListener()
    {
        GiftShoppingController.getInstance().RemoveEventListener("GiftShopChangeTab", ChangeTab);
        GiftShoppingController.getInstance().RemoveEventListener("GiftShopChangeTab", ChangeInfo);
        UIEventListener.Get(mClose.gameObject).onClick = null;
    }

    private void ChangeTab(object args)
    {
        string _args = args.ToString();

        // This is null only before the first selection. Re-selecting the current tab runs
        // BtnOffItem and then BtnOnItem on the same item, so it ends up on.
        if (mGiftTabItem != null)
        {
            mGiftTabItem.BtnOffItem();
        }
        mGiftTabItem = mGIftTabItems[_args];
        mGiftTabItem.BtnOnItem();
    }

    private void ChangeInfo(object args)
    {
        string _args = args.ToString();

        if (mGiftInfoItem != null)
        {
            mGiftInfoItem.Activefalse();
        }
        mGiftInfoItem = mGIftInfoItems[_args];
        mGiftInfoItem.Activetrue();
    }

    private void CloseUI(GameObject go)
    {
        UIManager.CloseUI(UIPath);
    }

    public override void Destroy()
    {
        RemoveListener();
        for (int i = 0; i < mGIftTabItems.Count; i++)
        {
            // Keys are rebuilt from mIdList by index, which relies on one entry per listed id.
            // Entries are set to null rather than removed, so Count stays the same while the loop
            // runs.
            mGIftTabItems[mIdList[i].ToString()].OnDestroy();
            mGIftTabItems[mIdList[i].ToString()] = null;
        }
        for (int i = 0; i < mGIftInfoItems.Count; i++)
        {
            mGIftInfoItems[mIdList[i].ToString()].Destroy();
            mGIftInfoItems[mIdList[i].ToString()] = null;
        }
        // The list is cleared only after both loops, because they need it to build the keys.
        mIdList.Clear();
        mIdList = null;
        base.Destroy();
    }
}
