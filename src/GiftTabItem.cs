/*
 * A gift shop tab button that can be dragged. CreateItem builds it from a charge-shop id. Init
 * finds the "on" and "off" child objects, sets the entry's name on both labels and starts in the
 * off state. Clicking either child does not change the item's own state; it only dispatches
 * "GiftShopChangeTab" through the gift shopping controller, and the listening screen then calls
 * BtnOnItem or BtnOffItem. Init must have run before the toggle methods or OnDestroy, since it
 * assigns the child references and the id list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftTabItem : UIDragItem
{
    public int mData;
    private GameObject mOnBtn;
    private GameObject mOffBtn;
    private string mName;
    private UILabel mOnLabel;
    private UILabel mOffLabel;
    private List<int> mIdList;

    /// <summary>
    /// mData is assigned before CreatDragItem, so the id is already in place for SetData whenever
    /// Init runs.
    /// </summary>
    public static GiftTabItem CreateItem(int _data, DragItemData _parameter)
    {
        GiftTabItem item = new GiftTabItem();
        item.mData = _data;
        item.CreatDragItem(_parameter);
        return item;
    }

    public override void Init()
    {
        base.Init();
        mOnBtn = ds.FindChild("on").gameObject;
        mOffBtn = ds.FindChild("off").gameObject;
        mOnBtn.SetActive(false);
        mOffBtn.SetActive(true);
        mOnLabel = ds.FindChild("on/Label").GetComponent<UILabel>();
        mOffLabel = ds.FindChild("off/Label").GetComponent<UILabel>();

        SetData();

        RisEventListener();
    }

    private void SetData()
    {
        mIdList = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();
        // This local named mData hides the int field, so this.mData is needed here to pass the
        // charge-shop id.
        ChargeShopData mData = ConfigManager.Instance.ChargeShopConfigClass.GetChargeShopData(this.mData);
        mName = mData.name;
        mOnLabel.text = mName;
        mOffLabel.text = mName;
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mOnBtn).onClick = ClickComPoseItemEvent;
        UIEventListener.Get(mOffBtn).onClick = ClickComPoseItemEvent;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(root).onClick = null;
    }

    public void BtnOffItem()
    {
        mOnBtn.SetActive(false);
        mOffBtn.SetActive(true);
    }

    public void BtnOnItem()
    {
        mOnBtn.SetActive(true);
        mOffBtn.SetActive(false);
    }

    private void ClickComPoseItemEvent(GameObject go)
    {
        // The payload is root.name, not mData; the listener converts it to a string and looks it
        // up in dictionaries keyed by id strings, so that name must match one of those keys.
        GiftShoppingController.getInstance().DispatchEvent("GiftShopChangeTab", root.name);
    }

    /// <summary>
    /// Treats the siblings under the same parent as named by list index 0 to Count-1, showing "on"
    /// for the one whose index string equals this root's name and "off" for every other one.
    /// </summary>
    void ClickTabBtn(GameObject Go)
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            if (i + "" == root.name)
            {
                root.transform.FindChild("on").gameObject.SetActive(true);
                root.transform.FindChild("off").gameObject.SetActive(false);
            }
            else
            {
                root.transform.parent.FindChild(i + "/on").gameObject.SetActive(false);
                root.transform.parent.FindChild(i + "/off").gameObject.SetActive(true);
            }
        }
    }

    public override void OnDestroy()
    {
        // mIdList is only assigned in SetData, so this needs Init to have run first.
        mIdList.Clear();
        mIdList = null;
        base.OnDestroy();
    }
}
