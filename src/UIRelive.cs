/*
 * Revive offer shown during a fight. It reads charge entry 1013, shows its sale price in localized
 * text and shows the two reward amounts parsed from its items string. Accepting starts a payment
 * with code "020". The pay-callback event decides what happens next: "020" resumes time, revives
 * through FightManager and grants the coin and item rewards. "-1" acts like closing, which ends
 * the fight as lost.
 */
using UnityEngine;
using System;

public class UIRelive : UIBase
{
    GameObject mClose, mRelive;
    string mItems;
    float mSale;

    UILabel mLabelMoney, mLabelItem, mLabelCoin;

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    void InitUI()
    {
        mClose = transform.FindChild("content/CC/btnclose").gameObject;
        mRelive = transform.FindChild("content/CC/btnok").gameObject;
        mLabelMoney = transform.FindChild("content/CC/LabelMoney").GetComponent<UILabel>();
        mLabelCoin = transform.FindChild("content/CC/Label 1").GetComponent<UILabel>();
        mLabelItem = transform.FindChild("content/CC/Label").GetComponent<UILabel>();

        RigEventListener();

        ChargeData data = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1013);
        mItems = data.items;
        mSale = data.sale;
        string text = TextItemManager.getInstance().GetText("relive_charge");
        mLabelMoney.text = string.Format(text,mSale.ToString());
        // The items string needs at least two entries separated by ';', each split on ','. For
        // example, "x,y,50;x,7,3" shows 50 and 3. Fewer entries or fields throw
        // IndexOutOfRangeException.
        string[] _items = mItems.Split(';');
        string[] _coin = _items[0].Split(',');
        string[] _item = _items[1].Split(',');
        mLabelCoin.text = _coin[2];
        mLabelItem.text = _item[2];
    }

    void RigEventListener()
    {
        UIEventListener.Get(mClose).onClick = OnClickClose;
        UIEventListener.Get(mRelive).onClick = OnClickRelive;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void RemoveEventListener()
    {
        UIEventListener.Get(mClose).onClick = null;
        UIEventListener.Get(mRelive).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void OnPayCallBack(System.Object obj)
    {
        string payCode = (string)obj;
        // Any other code leaves the dialog open and does nothing.
        if (payCode == "020")
        {
            Time.timeScale = 1f;
            IHelp.SetGamePause(false);
            FightManager.GetInstance().Relive();
            string[] _items = mItems.Split(';');
            string[] _coin = _items[0].Split(',');
            string[] _item = _items[1].Split(',');
            mLabelCoin.text = _coin[2];
            mLabelItem.text = _item[2];
            // int.Parse throws FormatException on non-numeric fields, and by this point Relive has
            // already run. Fields 1 and 2 of the second entry are the arguments passed to AddItem.
            ServiceManager.ServiceScene.GetMainRole().AddCoin(int.Parse(_coin[2]));
            ServiceManager.AddItem(int.Parse(_item[1]),int.Parse(_item[2]));
            UIManager.CloseUI("force/ui/fightherosui/reliveui");
        }
        else if(payCode == "-1")
        {
            OnClickClose(null);
        }
    }

    private void OnClickClose(GameObject go)
    {
        UIManager.CloseUI("force/ui/fightherosui/reliveui");
        FightManager.GetInstance().FightLose();
    }

    private void OnClickRelive(GameObject go)
    {
        // No result comes back here; OnPayCallBack handles the outcome when Event_PayCallBack is
        // dispatched.
        DXIGame.Pay("020");
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
        mClose = null;
        mRelive = null;
    }
}
