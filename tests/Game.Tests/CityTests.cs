/*
 * Checks the hub screen through GameRun. Each case builds or loads a save and enters the "Main"
 * level. It then drives the hub with "show", "click" and "key" command lines and compares the
 * printed UI tree, the controllers' state and the save's balances. TwoHeroSave sets up the start
 * for three cases; the other two start on the existing save with new GameRun().Start().
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class CityTests
{
    /// <summary>
    /// Path prefix of the hub's content; each show and click path below is built from it.
    /// </summary>
    private const string City = "UI Root/maincityui(Clone)/content";

    /// <summary>
    /// Starts on a new save (the hub stands the default hero, Kael, in slot 1), puts a level 60
    /// Lyra in slot 2, sets the balances and VIP, and enters the hub again.
    /// </summary>
    private static GameRun TwoHeroSave()
    {
        GameRun run = GameRun.NewSave();
        // isFormation = 2 puts Lyra in slot 2, next to the default hero the hub stands in slot 1.
        NpcObject lyra = new NpcObject { id = ServiceManager.ServiceScene.GetRandomNpcId(), npcId = 3000016, level = 60, isFormation = 2, isFight = 1 };
        Role.AddNpcs(lyra);
        ServiceManager.InsertNpcInfo(lyra);
        ServiceManager.AddCoin(123456);
        ServiceManager.AddGold(678);
        Role.SetVip(2);
        SwitchLevel.LoadLevel("Main");
        // The two seconds of frames let the Main level load before the caller reads the hub; Wait
        // returns the same run, so the helper can hand it back.
        return run.Wait(2f);
    }

    [Fact]
    public void HubShowsTheSavesBalancesHeroVipPowerAndOnlineCountdown()
    {
        using (GameRun run = TwoHeroSave())
        {
            // The two panels' printed trees are joined, so one string is searched for the name,
            // VIP sprite, power, coins and gold.
            string top = run.Do("show " + City + "/LT") + run.Do("show " + City + "/CT");
            Assert.Contains("text=\"Kael\"", top);
            Assert.Contains("sprite=v02", top);
            Assert.Contains("text=\"" + Role.GetUserPower() + "\"", top);
            // The 123456 coins from TwoHeroSave print as "12W", and the 143456 in the shop case
            // print as "14W".
            Assert.Contains("text=\"12W\"", top);
            Assert.Contains("text=\"678\"", top);
            // The range shows the countdown has started and not run out; the label is then matched
            // against the same value formatted by IHelp.GetTimeFormal.
            Assert.InRange(OnlineAwardController.getInstance().GetTime(), 1, 298);
            Assert.Contains("text=\"" + IHelp.GetTimeFormal(OnlineAwardController.getInstance().GetTime()) + "\"", run.Do("show " + City + "/RC/content/items04/Label"));
            // Lyra's tag over slot 2 shows the max badge.
            Assert.Contains("max [UISprite]", run.Do("show " + City + "/CC/content/Level2"));
        }
    }

    [Fact]
    public void StageTurnsToTheTappedSlotAndTheEmptySlotShowsTheHint()
    {
        using (GameRun run = TwoHeroSave())
        {
            // The stage object is taken before the clicks so that its turn can be read after each
            // Wait.
            Transform center = GameObject.Find("Scene/center").transform;
            // The same slot button is clicked twice: the first click gives index 1 and the second
            // index 2, and each is followed by 1.5 seconds of frames for the stage to turn.
            run.Do("click " + City + "/CC/content/1");
            run.Wait(1.5f);
            Assert.Equal(1, MainCityController.getInstance().GetIndex());
            // The last argument is xunit's precision, so the angle is compared to one decimal
            // place.
            Assert.Equal(120f, center.localRotation.eulerAngles.y, 1);
            // At index 1 the hint sprite is absent, so show answers "not found".
            Assert.StartsWith("not found", run.Do("show " + City + "/CC/content/hint"));

            run.Do("click " + City + "/CC/content/1");
            run.Wait(1.5f);
            Assert.Equal(2, MainCityController.getInstance().GetIndex());
            // At index 2 the hero is named with "left", and the hint now shows.
            Assert.Contains("left", MainCityController.getInstance().GetHeros()[2].name);
            Assert.Contains("hint [UISprite]", run.Do("show " + City + "/CC/content/hint"));
        }
    }

    [Fact]
    public void GoldShopBuyAddsTheRowsCoinsOnlyOnAPaidAnswer()
    {
        using (GameRun run = TwoHeroSave())
        {
            string row = "UI Root/goldshopui(Clone)/content/CC/content/ItemList/uiGrid/0";
            // The add button next to the coins opens the gold shop, whose first row offers 20000
            // coins.
            run.Do("click " + City + "/CT/content/golditems/addsz");
            Assert.Contains("num [UILabel] text=\"20000\"", run.Do("show " + row));

            run.Do("click " + row + "/buy");
            run.Wait(0.2f);
            // Without a paid answer the buy leaves the 123456 coins from TwoHeroSave unchanged.
            Assert.Equal(123456, Role.GetCoin());

            // The next purchase is answered as paid, so the row's coins are added: 123456 + 20000
            // = 143456.
            DXIGame.answerPaidOnce = true;
            run.Do("click " + row + "/buy");
            run.Wait(0.2f);
            Assert.Equal(143456, Role.GetCoin());
            Assert.Contains("text=\"14W\"", run.Do("show " + City + "/CT/content/golditems/txt"));
        }
    }

    [Fact]
    public void FirstEntryOpensTheGiftShopOnceAndAllChargeSwitchesOffHideTheGiftButton()
    {
        // This case starts on the save already in SaveFolder rather than a fresh one.
        using (GameRun run = new GameRun().Start())
        {
            // With the first-entry flag set, entering the hub opens the gift shop on tab 1024. The
            // second load, with no change in between, leaves it closed.
            MainCityController.isfirstToMain = true;
            SwitchLevel.LoadLevel("Main");
            run.Wait(1f);
            Assert.Equal(1024, GiftShoppingController.getInstance().GetGiftShopTab());
            Assert.Contains("giftshoppingui(Clone)", run.Do("show UI Root"));
            SwitchLevel.LoadLevel("Main");
            run.Wait(1f);
            Assert.DoesNotContain("giftshoppingui(Clone)", run.Do("show UI Root"));
            // With the charge switches as the start left them, the gift button items08 is in the
            // lower-left panel.
            Assert.Contains("items08", run.Do("show " + City + "/LB"));

            GameConfig.SetChargeNewUser(0);
            GameConfig.SetChargeLucky(0);
            GameConfig.SetChargeSuperSkill(0);
            GameConfig.SetChargeSuit(0);
            SwitchLevel.LoadLevel("Main");
            // All four switches set to 0 remove items08; the hub is read right after LoadLevel,
            // with no Wait.
            Assert.DoesNotContain("items08", run.Do("show " + City + "/LB"));
        }
    }

    [Fact]
    public void EscapeOpensTheEndPackWhenChargeSuperIsOnElseEndsTheGameThroughTheSdk()
    {
        using (GameRun run = new GameRun().Start())
        {
            // With ChargeSuper on, Escape opens the end pack instead of quitting.
            GameConfig.SetChargeSuper(1);
            run.Do("key Escape");
            Assert.Contains("mask", run.Do("show UI Root/endnovicepackage(Clone)"));
            // Clicking the pack's mask closes it, and the game is still not quitting.
            run.Do("click UI Root/endnovicepackage(Clone)/mask");
            Assert.False(Application.isQuitting);

            // With ChargeSuper off, Escape ends the game, which shows as Application.isQuitting.
            GameConfig.SetChargeSuper(0);
            run.Do("key Escape");
            Assert.True(Application.isQuitting);
        }
    }
}
