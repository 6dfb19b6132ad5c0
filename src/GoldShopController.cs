/// <summary>
/// The gold (coin) shop popup, UIGoldshop.
/// </summary>
public class GoldShopController : IController
{
    private static GoldShopController _self = null;
    /// <summary>
    /// The screen that InitUi made; PlayBuySuccessedSound uses it only while GetUIInited is true.
    /// </summary>
    private UIGoldshop mUIGoldshop;

    private GoldShopController()
    {
    }

    public static GoldShopController getInstance()
    {
        if (_self == null)
        {
            // Made on the first call; the private constructor keeps this the only instance.
            _self = new GoldShopController();
        }
        return _self;
    }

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
        return "force/ui/goldshopui/goldshopui";
    }

    public void InitUi()
    {
        // Opening again while the shop is up does nothing.
        if (GetUIInited)
        {
            return;
        }
        // Kept before the screen opens so later sound calls reach this screen.
        mUIGoldshop = new UIGoldshop();
        base.InitUI(mUIGoldshop);
    }

    /// <summary>A paid entry's sound, played by the open shop.</summary>
    public void PlayBuySuccessedSound()
    {
        // With the shop closed, the sound is skipped.
        if (GetUIInited)
        {
            mUIGoldshop.PlayBuySuccessedSound();
        }
    }
}
