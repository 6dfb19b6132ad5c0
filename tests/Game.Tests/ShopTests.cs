/*
 * Drives the VIP, gift shop, suit gift bag and sign-in screens on a fresh save. Screens are read
 * by UI path and the player's state through Role. Each test opens a screen through its controller,
 * clicks buttons by path, and waits long enough for slides, timed panels and payment answers to
 * settle. Buy sets the payment flag before each click, so the unpaid and paid branches of one
 * button can be compared by coin, gold, VIP tier, partners and bought packs.
 */
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>
/// The VIP page, the gift shop, the suit gift bag and the daily sign-in, opened through their
/// controllers as the main city does. Payments are unpaid unless the test makes the billing
/// stand-in answer paid.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Vip, Gift and Suit end inside each screen's centred content; Sign stops at the screen root
    /// because the sign-in test also clicks its mask.
    /// </summary>
    private const string Vip = "UI Root/vipui(Clone)/content/CC/content/";
    private const string Gift = "UI Root/giftshoppingui(Clone)/content/CC/content/";
    private const string Suit = "UI Root/suitgiftbagui(Clone)/content/CC/content/";
    private const string Sign = "UI Root/signinui(Clone)/";

    private static Transform At(string path)
    {
        // A missing node gives null instead of a throw, so tests can Assert.Null on a node that
        // should be gone.
        GameObject go = GamePlayer.Find(path);
        return go == null ? null : go.transform;
    }

    /// <summary>Clicks a buy button, the billing stand-in answering paid or not; waits for the answer.</summary>
    private static void Buy(GameRun run, string button, bool paid)
    {
        // Set before the click so the payment it starts is answered paid or unpaid; the answer
        // arrives only after a wait, as StartTests shows.
        DXIGame.answerPaidOnce = paid;
        run.Do("click " + button);
        run.Wait(0.1f);
    }

    [Fact]
    public void VipPageShowsTheTiersPagesThroughThemAndGrantsATierOnlyWhenPaid()
    {
        using (GameRun run = GameRun.NewSave())
        {
            Role.MarkSign("1-0");
            Role.MarkSign("2-0");
            // Marked before InitUI so the page and the later tier payout both see these signs.
            VipController.getInstance().InitUI();
            string page = run.Do("show " + Vip + "scrollview/uigrid");
            Assert.Contains("table [UILabel] text=\"Top up 10 more to reach\"", page);
            Assert.Contains("table [UILabel] text=\"Top up 128 more to reach\"", page);
            Assert.Contains("info [UILabel] text=\"Fight gold +200%\\nDaily VIP rewards\\nNo baby revive offer\"", page);
            Assert.Contains("num [UILabel] text=\"8000\"", run.Do("show " + Vip + "scrollview/uigrid/4/info/d/1"));
            // Tier 4's day 7, the partner class after items of quality 3, has the class's frame.
            Assert.Contains("kuang [UISprite] sprite=kuang5", run.Do("show " + Vip + "scrollview/uigrid/4/info/d/7"));

            // Each Rbtn moves one page. Two clicks put the grid at -2400, so a page is 1200 wide,
            // and one Lbtn returns it to -1200. The 1.1 s wait lets the slide finish.
            run.Do("click " + Vip + "btn/Rbtn");
            run.Do("click " + Vip + "btn/Rbtn");
            run.Wait(1.1f);
            Assert.Equal(-2400, At(Vip + "scrollview/uigrid").localPosition.x, 2);
            run.Do("click " + Vip + "btn/Lbtn");
            run.Wait(1.1f);
            Assert.Equal(-1200, At(Vip + "scrollview/uigrid").localPosition.x, 2);

            // Unpaid: after 4 s the tier is still 0 and no reward panel is left.
            Buy(run, Vip + "scrollview/uigrid/1/tcom/btn/btn", false);
            run.Wait(4f);
            Assert.Equal(0, Role.GetVip());
            Assert.Null(At(Vip + "getcomposepanel"));

            // Paid: the tier rises at once and the reward panel shows a card. The panel is gone 4
            // s later, and tier 1 then shows become in place of its buy block tcom.
            Buy(run, Vip + "scrollview/uigrid/1/tcom/btn/btn", true);
            Assert.Equal(1, Role.GetVip());
            Assert.Contains("name [UILabel] text=\"Lyra\"", run.Do("show " + Vip + "getcomposepanel/card"));
            run.Wait(4f);
            Assert.Null(At(Vip + "getcomposepanel"));
            Assert.NotNull(At(Vip + "scrollview/uigrid/1/become"));
            Assert.Null(At(Vip + "scrollview/uigrid/1/tcom"));
            // Tier 1's rewards of the days signed: day 1 coin, day 2 diamonds.
            Assert.Equal(2000, Role.GetCoin());
            Assert.Equal(20, Role.GetGold());
            Assert.Contains("2-1", Role.GetSign());
            run.Do("click UI Root/vipui(Clone)/content/LT/topcommes/close/returnbtn");
            Assert.False(VipController.getInstance().GetUIInited);
        }
    }

    [Fact]
    public void GiftShopSwitchesTabsAndALimitedPackGreysOutOnceBought()
    {
        using (GameRun run = GameRun.NewSave())
        {
            // The tab is chosen before InitUI, and only that tab's pack is built, so 1026 is
            // absent until its tab is clicked.
            GiftShoppingController.getInstance().SetGiftShopTab(1024);
            GiftShoppingController.getInstance().InitUI();
            Assert.Contains("now [UILabel] text=\"Now 12\"", run.Do("show " + Gift + "info/itemlist/uigrid/1024"));
            Assert.Null(At(Gift + "info/itemlist/uigrid/1026"));

            // Clicking tab 1026's off state swaps the pack shown and leaves the tab's on state
            // present.
            run.Do("click " + Gift + "tab/itemlist/uigrid/gifttab/1026/off");
            string page = run.Do("show " + Gift + "info/itemlist/uigrid/1026");
            Assert.Contains("now [UILabel] text=\"Now 25\"", page);
            Assert.Contains("astrict [UISprite]", page);
            Assert.Null(At(Gift + "info/itemlist/uigrid/1024"));
            Assert.NotNull(At(Gift + "tab/itemlist/uigrid/gifttab/1026/on"));

            string button = Gift + "info/itemlist/uigrid/1026/type1/btn";
            Buy(run, button, false);
            Assert.Empty(Role.GetAstrictshops());
            Assert.Empty(Role.GetUnFormationNpc());

            // Paid records 1026 as bought, adds one partner and one weapon, and greys the button:
            // its collider is disabled and its sprite's red channel is 0.
            Buy(run, button, true);
            Assert.Equal(new[] { "1026" }, Role.GetAstrictshops());
            Assert.Equal(3000019, Assert.Single(Role.GetUnFormationNpc()).npcId);
            Assert.Single(Role.GetWeapons());
            Assert.False(At(button).GetComponent<BoxCollider>().enabled);
            Assert.Equal(0f, At(button).GetComponent<UISprite>().color.r);

            // Reopened, the pack bought stays grey and the others stay open.
            UIManager.CloseUI("force/ui/giftshoppingui/giftshoppingui");
            // The wait lets the close finish before InitUI rebuilds the screen. The grey state
            // then comes back from Role's bought list, not from the old button.
            run.Wait(0.1f);
            GiftShoppingController.getInstance().InitUI();
            Assert.True(At(Gift + "info/itemlist/uigrid/1024/type1/btn").GetComponent<BoxCollider>().enabled);
            run.Do("click " + Gift + "tab/itemlist/uigrid/gifttab/1026/off");
            Assert.False(At(button).GetComponent<BoxCollider>().enabled);
            UIManager.CloseUI("force/ui/giftshoppingui/giftshoppingui");
        }
    }

    [Fact]
    public void SuitBagTurnsByItselfAndBothWaysAndAPaidBuyGrantsTheCentredSuit()
    {
        using (GameRun run = GameRun.NewSave())
        {
            // The gift shop's suit picture opens the carousel.
            GiftShoppingController.getInstance().SetGiftShopTab(1024);
            GiftShoppingController.getInstance().InitUI();
            // The pack's head icon opens the suit bag over the gift shop. The three bags start 500
            // apart, at 0, 500 and 1000.
            run.Do("click " + Gift + "info/itemlist/uigrid/1024/type1/head/icon");
            run.Wait(0.1f);
            Assert.Equal(new[] { 0f, 500f, 1000f }, BagPlaces());
            // After about 4 s the row turns one step by itself: the grid moves to -500 and centres
            // bag 1, and only the centred bag carries the effect node.
            run.Wait(4.1f);
            Assert.Equal(-500, At(Suit + "scrollview/uigrid1").localPosition.x, 2);
            Assert.NotNull(At(Suit + "scrollview/uigrid1/1/0/effect"));
            Assert.Null(At(Suit + "scrollview/uigrid1/0/0/effect"));

            // Left goes back to the bag before, twice; Right comes forward again.
            run.Do("click " + Suit + "btn/Lbtn");
            run.Do("click " + Suit + "btn/Lbtn");
            // From -500, two steps of 500 put the grid at 500. Bag 2 has moved from 1000 to -500,
            // so 500 + -500 = 0 centres it, and the row wraps instead of stopping at bag 0.
            run.Wait(1.1f);
            Assert.Equal(500, At(Suit + "scrollview/uigrid1").localPosition.x, 2);
            Assert.Equal(new[] { 0f, 500f, -500f }, BagPlaces());
            Assert.NotNull(At(Suit + "scrollview/uigrid1/2/0/effect"));
            run.Do("click " + Suit + "btn/Rbtn");
            run.Wait(1.1f);
            Assert.Equal(0, At(Suit + "scrollview/uigrid1").localPosition.x, 2);
            Assert.NotNull(At(Suit + "scrollview/uigrid1/0/0/effect"));

            // Unpaid adds nothing. Paid grants the suit centred at that moment, bag 0 here: one
            // partner and three of item 4005.
            Buy(run, Suit + "btn/btn", false);
            Assert.Empty(Role.GetUnFormationNpc());
            Buy(run, Suit + "btn/btn", true);
            Assert.Equal(3000016, Assert.Single(Role.GetUnFormationNpc()).npcId);
            Assert.Equal(3, Role.GetItemNum(4005));
            UIManager.CloseUI("force/ui/suitgiftbagui/suitgiftbagui");
            UIManager.CloseUI("force/ui/giftshoppingui/giftshoppingui");
        }
    }

    /// <summary>
    /// Reads bags 0, 1 and 2 by child name, so the order follows the bag and not its place on
    /// screen.
    /// </summary>
    private static float[] BagPlaces()
    {
        Transform grid = At(Suit + "scrollview/uigrid1");
        return new[] { grid.Find("0").localPosition.x, grid.Find("1").localPosition.x, grid.Find("2").localPosition.x };
    }

    [Fact]
    public void SignInClaimsTodaysSlotsOnceForTheVipTier()
    {
        using (GameRun run = GameRun.NewSave())
        {
            // Tier 1 is set before either screen opens. Opening sign-in then claims that day's
            // slots at once, giving 1000 coin, 10 gold and the signs 1-0 and 1-1.
            Role.SetVip(1);
            VipController.getInstance().InitUI();
            SigninController.getInstance().InitUI();
            run.Wait(0.1f);
            Assert.Equal(1000, Role.GetCoin());
            Assert.Equal(10, Role.GetGold());
            // The VIP page opened earlier shows the new totals in its header.
            Assert.Contains("text=\"1000\"", run.Do("show UI Root/vipui(Clone)/content/RT/coin/Label"));
            Assert.Contains("text=\"10\"", run.Do("show UI Root/vipui(Clone)/content/RT/gold/Label"));
            Assert.Equal(new[] { "1-0", "1-1" }, Role.GetSign());
            Assert.NotNull(At(Sign + "content/CC/content/scrollview/uigrid/1/content/1/off"));
            Assert.Null(At(Sign + "content/CC/content/scrollview/uigrid/1/content/2/off"));
            Assert.Null(At(Sign + "content/CC/content/scrollview/uigrid/2/content/0/off"));
            // Day 7's last slot, the partner class after a quality 4 item, has the class's frame.
            Assert.Contains("kuang [UISprite] sprite=kuang5", run.Do("show " + Sign + "content/CC/content/scrollview/uigrid/7/content/4/on"));

            // The mask closes sign-in. Reopening it grants nothing more, so coin and gold stay at
            // 1000 and 10.
            run.Do("click " + Sign + "mask");
            Assert.False(SigninController.getInstance().GetUIInited);
            SigninController.getInstance().InitUI();
            Assert.Equal(1000, Role.GetCoin());
            Assert.Equal(10, Role.GetGold());
            Assert.NotNull(At(Sign + "content/CC/content/scrollview/uigrid/1/content/0/off"));
            run.Do("click " + Sign + "mask");
            UIManager.CloseUI("force/ui/vipui/vipui");
        }
    }
}
