/*
 * Starts each fight the way the player does and then works its screens. StartFight prepares a
 * team, trims the item counts, opens the stage list and clicks 1-1. The tests then click HUD nodes
 * and read labels, bars, item counts and the run's log. mRun holds the run for Dispose: if fight
 * resources are still loaded, it loses any unfinished fight and closes the settle screen before
 * disposing the run. A test that never sets mRun makes Dispose return at once.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>
/// The fight button's stage list, the fight HUD (skills, items, pause), the revive offers and the
/// settlement, played through the screens. A fight still open at a test's end is left for the main
/// city, as the player would, before the run ends.
/// </summary>
public class HudTests : IDisposable
{
    private const string Hud = "UI Root/fightui(Clone)";
    private const string Skills = Hud + "/content/RB/content/skillitem";
    private const string Settle = "UI Root/settleui(Clone)";
    private const string MsgBox = "UI Root/msgboxui(Clone)";
    private const string Carbon = "UI Root/carbonui(Clone)";

    private GameRun mRun;

    private static IFightModel Hero
    {
        get { return FightManager.GetInstance().GetMainRole(); }
    }

    /// <summary>The mana bar's share of the 60 points.</summary>
    private static float Mana
    {
        // The bar's x scale is its fill fraction; times 60 and rounded it gives points, so a scale
        // of 0.5 reads 30.
        get { return (float)Math.Round(GameObject.Find(Hud + "/content/LT/content/player/sp/power").transform.localScale.x * 60); }
    }

    /// <summary>
    /// A new player with Kael (controlled), Lyra and the companion Pip, holding the given number of
    /// potions (4001, 4002) and items (4003 ultimate, 4005 revive, 4006 speed-up), opens the fight
    /// button's page as the main city does, starts stage 1-1 and waits for the start banner to end.
    /// </summary>
    private GameRun StartFight(int potions, int items)
    {
        mRun = GameRun.NewPlayerWithTeam();
        foreach (int id in new int[] { 4001, 4002, 4003, 4005, 4006 })
        {
            // Deletes the surplus to leave the wanted count: ids below 4003 keep potions, the rest
            // keep items. Holding 3 of 4001 with potions 1 deletes 2.
            Role.DelItem(id, Role.GetItemNum(id) - (id < 4003 ? potions : items));
        }
        CarbonController.getInstance().InitUI();
        mRun.Do("click " + Carbon + "/content/CC/grid/1-1");
        mRun.Wait(3f);
        return mRun;
    }

    /// <summary>The controlled hero takes a deadly hit; the dying takes its clip's time.</summary>
    private void KillHero()
    {
        // A hit far beyond max hp; the 2 s wait lets the dying clip finish.
        Hero.SetDamageAction(Vector3.zero, -100000, 0, false, false);
        mRun.Wait(2f);
    }

    public void Dispose()
    {
        if (mRun == null)
        {
            return;
        }
        if (FightManager.GetInstance().ResLoaded())
        {
            if (!IHelp.GetFightOver())
            {
                // An unfinished fight is lost first, so a settle screen exists for the close click
                // that follows.
                FightManager.GetInstance().FightLose();
            }
            mRun.Do("click " + Settle + "/content/CC/btnclose");
        }
        mRun.Dispose();
    }

    [Fact]
    public void FightButtonStartsTheStageAndTheHudShowsTimeWaveItemsAndMana()
    {
        GameRun run = StartFight(2, 1);
        string hud = run.Do("show " + Hud);
        Assert.Contains("TimeLabel [UILabel] text=\"02:59\"", hud);
        Assert.Contains("SectionLabel [UILabel] text=\"Forest Edge\"", hud);
        Assert.Contains("LabelWave [UILabel] text=\"Wave 1/2\"", hud);
        Assert.Contains("Label [UILabel] text=\"2\"", run.Do("show " + Skills + "/item1"));
        // Mana starts full at 60.
        Assert.Equal(60, Mana);
        Assert.Null(GameObject.Find(Carbon));
        Assert.True(FightManager.GetInstance().GetFightStart());
        Assert.True(FightManager.GetInstance().GetPve());
    }

    [Fact]
    public void HeldStickMovesTheHeroAndReleaseStopsIt()
    {
        GameRun run = StartFight(0, 0);
        // Press, a mouse moved 100 pixels right and an OnDrag sent by hand act as a held stick; x
        // is sampled at 0.4 s, so the next 0.6 s must add more than 0.2 units.
        run.Do("press UI Root/InputManager");
        Input.mousePosition += new Vector3(100, 0, 0);
        GameObject.Find("UI Root/InputManager").SendMessage("OnDrag", new Vector2(100, 0));
        run.Wait(0.4f);
        float x = Hero.GetModel().transform.position.x;
        run.Wait(0.6f);
        Assert.Equal(Command.CMD_Move, Hero.GetController().GetState());
        Assert.True(Hero.GetModel().transform.position.x > x + 0.2f);
        run.Do("release UI Root/InputManager");
        // Checked right after the release, with no wait.
        Assert.NotEqual(Command.CMD_Move, Hero.GetController().GetState());
    }

    [Fact]
    public void AClickOnTheOtherHerosSlotHandsHerTheControlsAndAgainSwitchesBack()
    {
        GameRun run = StartFight(0, 0);
        IFightModel kael = Hero;
        // hero1 is the other hero's slot; a second click on it returns control to Kael.
        run.Do("click " + Hud + "/content/CB/hero1");
        Assert.Equal(3000016, Hero.heroId);
        Assert.Same(Hero.GetController(), CommandManager.GetInstance().GetMainRoleController());
        Assert.Contains("qiehuan(Clone)", run.Do("show FightContainer"));
        run.Do("click " + Hud + "/content/CB/hero1");
        Assert.Same(kael, Hero);
    }

    [Fact]
    public void StageListEndsAtTheFirstStageNotWon()
    {
        mRun = new GameRun().Start();
        // 1-1 saved with 2 stars, so the list shows 1-1 and 1-2 but not 1-3.
        Role.UpdateMission(0, 1, 1, 2);
        CarbonController.getInstance().InitUI();
        string page = mRun.Do("show " + Carbon + "/content/CC/grid");
        Assert.Contains("Label [UILabel] text=\"1-1 Forest Edge\"", page);
        Assert.Contains("star [UILabel] text=\"2\"", page);
        Assert.Contains("1-2", page);
        Assert.DoesNotContain("1-3", page);
        // Closes the stage list; no fight was loaded, so Dispose only disposes the run.
        mRun.Do("click " + Carbon + "/content/LT/topcommes/close/returnbtn");
    }

    [Fact]
    public void HeroSkillCutInFiresAndLocksTheOtherSkillsForASecond()
    {
        GameRun run = StartFight(2, 1);
        // The hero skill spends 30 of the 60 mana and opens its cut-in; during it the ultimate
        // click uses no item, leaving the count at 1.
        run.Do("click " + Skills + "/skill2/Btn/Btn2");
        Assert.NotNull(GameObject.Find("UI Root/fightskillui(Clone)"));
        Assert.Equal(30, Mana);
        run.Do("click " + Skills + "/skill3/Btn/Btn3");
        Assert.Equal(1, Role.GetItemNum(4003));
        run.Wait(2f);
        Assert.Null(GameObject.Find("UI Root/fightskillui(Clone)"));
        // With the cut-in gone after 2 s the hero is in the skill state, and the ultimate now uses
        // its item.
        Assert.Equal(Command.CMD_Skill, Hero.GetController().GetState());
        run.Do("click " + Skills + "/skill3/Btn/Btn3");
        Assert.Equal(0, Role.GetItemNum(4003));
        // The ultimate locks the others in turn, for a second again.
        run.Wait(0.5f);
        run.Do("click " + Skills + "/skill1/Btn/Btn1");
        Assert.Equal(1, Role.GetItemNum(4006));
        // 0.5 s after the ultimate the speed-up is still locked; at 1.6 s it goes through and
        // raises the attack buff.
        run.Wait(1.1f);
        run.Do("click " + Skills + "/skill1/Btn/Btn1");
        Assert.Equal(0, Role.GetItemNum(4006));
        Assert.True(Hero.GetBuffAttack() > 0);
        // Both are cooling down on their own now, so neither a payment nor a cut-in starts.
        run.Do("click " + Skills + "/skill3/Btn/Btn3");
        run.Do("click " + Skills + "/skill2/Btn/Btn2");
        Assert.DoesNotContain("DXIGame.Pay", run.Log);
        Assert.Null(GameObject.Find("UI Root/fightskillui(Clone)"));
    }

    [Fact]
    public void UltimateAndSpeedUpWithoutItemsAskForPaymentAndUnpaidDoNothing()
    {
        GameRun run = StartFight(0, 0);
        run.Do("click " + Skills + "/skill3/Btn/Btn3");
        run.Do("click " + Skills + "/skill1/Btn/Btn1");
        run.Wait(0.5f);
        // With no items each button asks for a payment, logged with its own code; the unpaid
        // answer leaves no buff and neither button's bg node.
        Assert.Contains("DXIGame.Pay 015", run.Log);
        Assert.Contains("DXIGame.Pay 016", run.Log);
        Assert.Equal(0, Hero.GetBuffAttack());
        Assert.Null(GameObject.Find(Skills + "/skill3/Btn/Btn3bg"));
        Assert.Null(GameObject.Find(Skills + "/skill1/Btn/Btn1bg"));
    }

    [Fact]
    public void PotionsWithItemsUseThemAndRaiseHpAndMana()
    {
        GameRun run = StartFight(1, 0);
        // 800 hp taken first, so the potion has something to heal.
        Hero.AddHp(-800);
        int hp = Hero.currentHp;
        run.Do("click " + Skills + "/item0/Btn/Btn3");
        Assert.Equal(0, Role.GetItemNum(4001));
        Assert.True(Hero.currentHp > hp);
        run.Do("click " + Skills + "/skill2/Btn/Btn2");
        // Skill 2 spends 30 mana and the mana potion refills it to 60.
        Assert.Equal(30, Mana);
        run.Do("click " + Skills + "/item1/Btn/Btn3");
        Assert.Equal(0, Role.GetItemNum(4002));
        Assert.Equal(60, Mana);
        // The potion cools down for 12 s.
        hp = Hero.currentHp;
        Hero.AddHp(-800);
        run.Do("click " + Skills + "/item0/Btn/Btn3");
        // A second press within the cooldown heals nothing: hp stays exactly 800 lower.
        Assert.Equal(hp - 800, Hero.currentHp);
    }

    [Fact]
    public void PotionsWithoutItemsCostTenDiamondsOrOpenTheShop()
    {
        GameRun run = StartFight(0, 0);
        // Gold set to exactly 15: the health potion costs 10, leaving 5, too few for the mana
        // potion, which pauses the game and opens the diamond shop for the charge type instead.
        Role.AddGold(15 - Role.GetGold());
        Hero.AddHp(-800);
        int hp = Hero.currentHp;
        run.Do("click " + Skills + "/item0/Btn/Btn3");
        Assert.Equal(5, Role.GetGold());
        Assert.True(Hero.currentHp > hp);
        run.Do("click " + Skills + "/skill2/Btn/Btn2");
        run.Do("click " + Skills + "/item1/Btn/Btn3");
        Assert.Equal(5, Role.GetGold());
        Assert.Equal(30, Mana);
        Assert.True(IHelp.GetGamePause());
        Assert.NotNull(GameObject.Find("UI Root/" + (GameConfig.GetChargeType() == GameConfig.ChargeType.DX ? "diamondshopui" : "notdiamondshopui") + "(Clone)"));
    }

    [Fact]
    public void ReviveOffersComeInOrderAndAPaidReviveIsRefused()
    {
        GameRun run = StartFight(0, 1);
        // One companion revive left on the save: the first offer.
        typeof(RoleObject).GetField("mBabyNum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Role, 1);
        // Hero is read again on each call, so the second KillHero hits whichever hero holds the
        // controls by then; after both the companion offer shows.
        KillHero();
        KillHero();
        Assert.Contains("Retry the stage with a companion", run.Do("show " + MsgBox));
        run.Do("click " + MsgBox + "/content/CC/btnclose");
        // Closing the companion offer leads to the item revive, which uses the one 4005 and
        // restores full hp.
        Assert.Contains("You have 1.", run.Do("show " + MsgBox));
        run.Do("click " + MsgBox + "/content/CC/btncontinue");
        Assert.Equal(0, Role.GetItemNum(4005));
        Assert.Equal(Hero.maxHp, Hero.currentHp);
        Assert.False(IHelp.GetFightOver());

        // With no revive item left, closing the message opens the paid revive; the unpaid answer
        // logs the payment and ends in the lose screen.
        run.Wait(1.6f);
        KillHero();
        KillHero();
        run.Do("click " + MsgBox + "/content/CC/btnclose");
        Assert.NotNull(GameObject.Find("UI Root/reliveui(Clone)"));
        run.Do("click UI Root/reliveui(Clone)/content/CC/btnok");
        run.Wait(0.1f);
        Assert.Contains("DXIGame.Pay 020", run.Log);
        Assert.Null(GameObject.Find("UI Root/reliveui(Clone)"));
        Assert.NotNull(GameObject.Find(Settle + "/content/CC/lose"));
    }

    [Fact]
    public void WinShowsTimeGoldAndStarsThenTheMainCityWithTheStageSaved()
    {
        GameRun run = StartFight(0, 0);
        int coin = Role.GetCoin();
        // Kills every wave, at most 20 times, until the settle screen appears.
        for (int i = 0; i < 20 && GameObject.Find(Settle) == null; i++)
        {
            FightManager.GetInstance().TestSetAllEnemyDie();
            run.Wait(1.5f);
        }
        string settle = run.Do("show " + Settle);
        Assert.Contains("gold [UILabel] text=\"100\"", settle);
        Assert.Contains("star3", settle);
        Assert.Null(GameObject.Find(Settle + "/content/CC/lose"));
        Assert.Equal(coin + 100, Role.GetCoin());
        // Three stars saved for 1-1, matching star3 on the screen.
        Assert.Equal(3, Role.GetMissionStar(0, 1, 1));
        run.Do("click " + Settle + "/content/CC/btnclose");
        Assert.Null(GameObject.Find(Hud));
        Assert.False(FightManager.GetInstance().ResLoaded());
    }

    [Fact]
    public void PauseContinuesOrQuitsIntoALossThenTheMainCity()
    {
        GameRun run = StartFight(0, 0);
        run.Do("click " + Hud + "/content/RT/stop");
        Assert.Equal(0, Time.timeScale);
        run.Do("click UI Root/pauseui(Clone)/content/CC/btncontinue");
        Assert.Equal(1, Time.timeScale);
        Assert.False(IHelp.GetGamePause());
        Assert.Null(GameObject.Find("UI Root/pauseui(Clone)"));

        run.Do("click " + Skills + "/skill0/Btn/Btn0");
        run.Do("click " + Hud + "/content/RT/stop");
        // Quitting from the pause is a loss: the lose screen shows, the fight is over, and after
        // closing, the saved star for 1-1 stays -1.
        run.Do("click UI Root/pauseui(Clone)/content/CC/btnclose");
        Assert.NotNull(GameObject.Find(Settle + "/content/CC/lose"));
        Assert.True(IHelp.GetFightOver());
        run.Do("click " + Settle + "/content/CC/btnclose");
        Assert.Null(GameObject.Find(Hud));
        Assert.Equal(-1, Role.GetMissionStar(0, 1, 1));
    }
}
