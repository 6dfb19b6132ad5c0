using UnityEngine;

/// <summary>
/// The equipment detail popup. For a hero's own equipment (type 1) its "upgrade" and "inlay"
/// buttons lead to the equipment info page on its level-up (1) or gem (2) tab.
/// </summary>
public class UIEquitmentDetail : UIBaseTips
{
    private readonly ItemObject mItem;

    public UIEquitmentDetail(ItemObject item)
    {
        mItem = item;
    }

    public override void OnInit()
    {
        base.OnInit();
        if (mItem == null)
        {
            return;
        }
        OpenInfoOn("upgrade", 1);
        OpenInfoOn("inlay", 2);
    }

    private void OpenInfoOn(string button, int tab)
    {
        GameObject go = transform.FindChild(button).gameObject;
        go.SetActive(true);
        UIEventListener.Get(go).onClick = delegate(GameObject clicked)
        {
            UIManager.CloseUI(UIPath);
            EquipmentInfoController.getInstance().SetEquipmentdata(mItem, tab);
            EquipmentInfoController.getInstance().InitUI();
        };
    }
}
