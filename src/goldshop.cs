using UnityEngine;

/// <summary>
/// One entry of the gold shop, filled from its MoneyConfigClass row: the coins and the price. Buy
/// pays the row's pay id; the coins are added only when the payment answers with that id.
/// </summary>
public class goldshop
{
    private MoneyData mData;
    private GameObject mBuyBtn;

    public static goldshop CreateGold(int id, GameObject root)
    {
        goldshop temp = new goldshop();
        temp.Init(id, root);
        return temp;
    }

    private void Init(int id, GameObject root)
    {
        mData = ConfigManager.Instance.MoneyConfigClass.GetMoneyData(id);
        root.transform.FindChild("num").GetComponent<UILabel>().text = IHelp.GetNumFormat(mData.coin);
        root.transform.FindChild("price").GetComponent<UILabel>().text = mData.price + "";
        mBuyBtn = root.transform.FindChild("buy").gameObject;
        UIEventListener.Get(mBuyBtn).onClick = OnClickBuy;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    private void OnClickBuy(GameObject go)
    {
        DXIGame.Pay(mData.payid);
    }

    private void OnPayCallBack(object obj)
    {
        if ((string)obj != mData.payid)
        {
            return;
        }
        ServiceManager.AddCoin(mData.coin);
        GoldShopController.getInstance().PlayBuySuccessedSound();
    }

    public void OnDestroy()
    {
        UIEventListener.Get(mBuyBtn).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
        mBuyBtn = null;
    }
}
