/*
 * Builds a drag card for one equipment ItemObject. CreatItem assigns data before calling
 * CreatDragItem, because Init reads data.itemid and data.id. Init fills the level, name, star,
 * frame and picture widgets under ds from the item's config. It then shows the item's gems via
 * SetCardGem and wires two clicks. Clicking the card opens the equipment detail view. Clicking the
 * button equips this item on the hero of the previously selected formation slot and broadcasts
 * Event_SetHeroEquip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备大卡
/// </summary>
public class EquipCardItem : UIDragItem
{

    public ItemObject data;
    GameObject mFormationBtn;
    /// <summary>
    /// 宝石
    /// </summary>
    Transform mGemTrans;

    public static EquipCardItem CreatItem(ItemObject _data, DragItemData _parameter)
    {
        EquipCardItem item = new EquipCardItem();
        item.data = _data;
        item.CreatDragItem(_parameter);
        return item;
    }
    public override void Init()
    {
        base.Init();
        mGemTrans = ds.FindChild("demo");
        mFormationBtn = ds.FindChild("btn").gameObject;
        ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemid);
        string str = string.Empty;
        str = TextItemManager.getInstance().GetText("levelformal1");
        // Shows one more than addlevel, so an item with addlevel 0 reads as level 1 through the
        // "levelformal1" format text.
        ds.FindChild("level").GetComponent<UILabel>().text = string.Format(str, data.addlevel + 1);
        ds.FindChild("name").GetComponent<UILabel>().text = itemData.name;
        int quality = itemData.quality;
        Transform stars = ds.FindChild("stars");
        // Star children are named "1" to "6", and star i is lit when quality >= i. Quality 4 shows
        // stars 1 to 4 and hides 5 and 6. Quality 7 or more lights all six, and 0 or less lights
        // none.
        for (int i = 1; i <= 6; i++)
        {
            if (quality >= i)
            {
                stars.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                stars.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }
        Transform frame = ds.FindChild("bg");
        frame.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(itemData.quality);
        frame.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(itemData.quality);
        frame.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(itemData.quality);
        frame.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(itemData.quality);
        frame.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(itemData.quality);

        ds.FindChild("pic").GetComponent<AsynTexture>().SetData(itemData.cardmode, Vector3.one);

        SetCardGem();


        RisEventListener();
    }

    //设置卡牌上的宝石
    private void SetCardGem()
    {
        // Gems come from the main role, looked up by this equipment's id. Slots "0/pic" to "2/pic"
        // under "demo" show the first three gems and hide the rest of the slots. With two gems,
        // slots 0 and 1 show their gem sprites and slot 2 is hidden; gems past the third are not
        // drawn.
        List<ItemObject> arr = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(data.id);
        for (int i = 0; i < 3; i++)
        {
            if (i < arr.Count)
            {
                ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(arr[i].itemid);
                mGemTrans.FindChild(i.ToString() + "/pic").gameObject.SetActive(true);
                mGemTrans.FindChild(i.ToString() + "/pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(item.subtype);
            }
            else
            {
                mGemTrans.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
            }
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(root).onClick = ShowFormationInfo;
        UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(root).onClick = null;
        UIEventListener.Get(mFormationBtn).onClick = null;
    }

    private void ShowFormationInfo(GameObject go)
    {
        // The type and the data are set on the detail controller before InitUi is called.
        EquitmentDetailController.getInstance().SetType(2);
        EquitmentDetailController.getInstance().SetData(data);
        EquitmentDetailController.getInstance().InitUi();
    }


    private void FormationEvent(GameObject go)
    {
        // Takes the formation slot the controller returns from GetPreItem and reads its data as
        // the target hero.
        FormationItem item1 = TeamFormationController.getInstance().GetPreItem();


        NpcObject npc = (NpcObject)item1.data;
        ServiceManager.ServiceScene.GetMainRole().SetHeroEquitment(npc, data);
        ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemid);      //装备
        // The broadcast carries the item's config subtype.
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_SetHeroEquip", itemData.subtype);
    }
    public override void OnDestroy()
    {
        // The listeners are removed and the widget references dropped only when isSpawn is true.
        // The base OnDestroy runs in every case.
        if (isSpawn)
        {
            RemoveListener();
            mFormationBtn = null;
            mGemTrans = null;
        }
        base.OnDestroy();
    }
}
