/// <summary>
/// Opens the gift shop (UIGiftShopping) on the tab set before InitUI; the tabs and pages talk
/// through this controller's "GiftShopChangeTab" event.
/// </summary>
public class GiftShoppingController : IController
{
    private static GiftShoppingController _self = null;
    public static GiftShoppingController getInstance()
    {
        if (_self == null)
        {
            _self = new GiftShoppingController();
        }
        return _self;
    }
    private int mGiftShopTab;
    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 1;
    }

    public override string GetUIPath()
    {
        return "force/ui/giftshoppingui/giftshoppingui";
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UIGiftShopping ui = new UIGiftShopping();
        base.InitUI(ui);
    }

    /// <summary>The ChargeShop id of the tab the shop opens on.</summary>
    public void SetGiftShopTab(int id)
    {
        mGiftShopTab = id;
    }
    public int GetGiftShopTab()
    {
        return mGiftShopTab;
    }
}
