/*
 * Drives the team formation screen, the equipment detail, info and gem pages and the level reward
 * popup by clicking node paths through run.Do. It checks both the shown labels and the save, read
 * back from the npc and item tables through DBVersionManager. Player builds the common save and
 * OpenFormation opens the formation screen on top of it. The waits after clicks that open a list
 * give the list time to appear before its nodes are read.
 */
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>
/// The team formation and equipment info pages, opened through their controllers as the main
/// city does, driven by clicks on their nodes.
/// </summary>
public class FormationTests
{
    /// <summary>
    /// Node paths under the opened screen; a show on a path that no longer exists answers with "not
    /// found".
    /// </summary>
    private const string Page = "UI Root/teamformationui(Clone)/content";
    private const string Card = Page + "/LC/leftcontent/heroitem";
    private const string Info = Page + "/RC/rightcibtetb/heroInfo";
    private const string Lists = Page + "/CC/content/scroll/scrollview";

    /// <summary>A new player with Kael in slot 1, Lyra in slot 2, Borin out of the team and an Iron Sword.</summary>
    private static GameRun Player()
    {
        GameRun run = GameRun.NewPlayer();
        ServiceManager.AddNPC(3000015);
        ServiceManager.AddNPC(3000016);
        ServiceManager.AddNPC(3000017);
        // GetUnFormationNpc is read again for each slot: once slot 1 takes the first unformed
        // hero, the second read's first entry is the next one, so the third hero stays out of the
        // team.
        Role.SetHeroFormation(Role.GetUnFormationNpc()[0], 1);
        Role.SetHeroFormation(Role.GetUnFormationNpc()[0], 2);
        // One of item 4101, which the weapon list shows as Iron Sword.
        ServiceManager.AddItem(4101, 1);
        return run;
    }

    private static GameRun OpenFormation()
    {
        GameRun run = Player();
        TeamFormationController.getInstance().InitUI();
        run.Wait(0.1f);
        return run;
    }

    /// <summary>A column of the save's row for the hero of this hero id.</summary>
    private static long Saved(string column, int npcId)
    {
        // Only the id is bound, as $id; the column name is joined into the SQL text. The scalar is
        // cast to long, which throws if no row matches.
        return (long)DBVersionManager.Command("SELECT " + column + " FROM npc WHERE npcId = $id", "$id", npcId).ExecuteScalar();
    }

    [Fact]
    public void HeroIsPickedIntoAnEmptySlotAndUnloadedAgain()
    {
        using (GameRun run = OpenFormation())
        {
            // Slots 2 and 5 show portraits and slot 3 shows the add sprite, so slot 3 is the empty
            // one.
            Assert.Contains("pic [AsynTexture]", run.Do("show " + Page + "/LC/leftcontent/heros/2"));
            Assert.Contains("pic [AsynTexture]", run.Do("show " + Page + "/LC/leftcontent/heros/5"));
            Assert.Contains("add [UISprite]", run.Do("show " + Page + "/LC/leftcontent/heros/3"));
            run.Do("click " + Page + "/LC/leftcontent/heros/3");
            run.Wait(1.2f);
            // Only the first line of the dump, the content node's own entry, is checked.
            Assert.DoesNotContain("pos=", run.Do("show " + Page + "/CC/content").Split('\n')[0]);
            Assert.Contains("text=\"Borin\"", run.Do("show " + Lists + "/herolist/0"));

            run.Do("click " + Lists + "/herolist/0/btn");
            Assert.DoesNotContain("add [UISprite]", run.Do("show " + Page + "/LC/leftcontent/heros/3"));
            Assert.Contains("text=\"Borin\"", run.Do("show " + Card + "/name"));
            // isFormation holds the slot number: Borin picked into slot 3 saves 3, and unloading
            // him saves 0.
            Assert.Equal(3L, Saved("isFormation", 3000017));

            run.Do("click " + Card + "/btn2");
            Assert.Contains("add [UISprite]", run.Do("show " + Page + "/LC/leftcontent/heros/3"));
            // After the unload the card falls back to Kael.
            Assert.Contains("text=\"Kael\"", run.Do("show " + Card + "/name"));
            Assert.Equal(0L, Saved("isFormation", 3000017));
            // With Borin out again, the unformed list holds exactly one hero.
            Assert.Single(Role.GetUnFormationNpc());

            // The leading hero cannot leave the team.
            run.Do("click " + Card + "/btn2");
            // Kael's row still holds slot 1 after the second press.
            Assert.Equal(1L, Saved("isFormation", 3000015));

            // A save with no partner class in use: its empty slot opens the classes owned.
            Role.SetOcc(0);
            UIManager.CloseUI("force/ui/teamformationui/teamformationui");
            TeamFormationController.getInstance().InitUI();
            run.Wait(0.1f);
            run.Do("click " + Page + "/LC/leftcontent/heros/5");
            run.Wait(1.2f);
            run.Do("click " + Lists + "/parnterlist/0/btn");
            // The first entry of the partner list becomes the class in use.
            Assert.Equal(4000001, Role.GetOcc());
            Assert.DoesNotContain("add [UISprite]", run.Do("show " + Page + "/LC/leftcontent/heros/5"));
        }
    }

    [Fact]
    public void LevelUpTakesCoinAndRaisesTheLevelOrChargesNothingWhenShort()
    {
        using (GameRun run = OpenFormation())
        {
            // The first press offers the max level-up; closing the dialog charges nothing.
            run.Do("click " + Info + "/btn");
            run.Do("click UI Root/maxupgradeui(Clone)/content/CC/btnclose");
            Assert.False(MaxUpgradeController.getInstance().GetUIInited);

            // Without the 200 coin the coin shop opens instead.
            run.Do("click " + Info + "/btn");
            run.Wait(1f);
            Assert.True(GoldShopController.getInstance().GetUIInited);
            // Both the saved level and the Lv.1/60 label are unchanged after the refused level-up.
            Assert.Equal(1L, Saved("level", 3000015));
            Assert.Contains("text=\"Lv.1/60\"", run.Do("show " + Info + "/level/num"));
            GoldShopController.getInstance().DestroyUI();

            // 300 coin covers the 200 cost and leaves 100; the next level's cost then shows as
            // 400.
            ServiceManager.AddCoin(300);
            run.Do("click " + Info + "/btn");
            run.Wait(1f);
            Assert.Equal(100, Role.GetCoin());
            Assert.Equal(2L, Saved("level", 3000015));
            Assert.Contains("text=\"Lv.2/60\"", run.Do("show " + Info + "/level/num"));
            Assert.Contains("text=\"400\"", run.Do("show " + Info + "/cost/money/num"));
        }
    }

    [Fact]
    public void WeaponIsPutOnFromTheList()
    {
        using (GameRun run = OpenFormation())
        {
            // The card shows Kael, so the list opened is his weapon list.
            run.Do("click " + Card + "/weapon");
            run.Wait(1.2f);
            Assert.Contains("text=\"Iron Sword\"", run.Do("show " + Lists + "/weaponlist/0"));

            run.Do("click " + Lists + "/weaponlist/0/btn");
            Assert.Contains("text=\"1\"", run.Do("show " + Card + "/weapon/level/num"));
            Assert.Equal(Role.GetMainHeroNpc().id, Role.GetWeapons()[0].equipheroid);
            // Both the in-memory item and its saved row point at the hero; with one item row in
            // the save, an unfiltered SELECT reads that row.
            Assert.Equal((long)Role.GetMainHeroNpc().id, (long)DBVersionManager.Command("SELECT equipheroid FROM item").ExecuteScalar());
            // Attack reads 220 once the sword is on.
            Assert.Contains("text=\"220\"", run.Do("show " + Info + "/prop/attack/num"));

            // Each list's end marker sits at its own last card: Lyra's two swords, two armours.
            ServiceManager.AddItem(4101, 2);
            ServiceManager.AddItem(4201, 2);
            // Slot 2 selects Lyra before the lists open, so their cards are what she can wear.
            run.Do("click " + Page + "/LC/leftcontent/heros/2");
            run.Do("click " + Card + "/weapon");
            run.Wait(1.2f);
            Assert.Contains("btm pos=(320.0, 0.0, 0.0)", run.Do("show " + Lists + "/weaponlist/btm"));
            run.Do("click " + Card + "/equitment");
            run.Wait(1.2f);
            Assert.Contains("btm pos=(320.0, 0.0, 0.0)", run.Do("show " + Lists + "/equipmentlist/btm"));
        }
    }

    [Fact]
    public void GemIsInlaidAndRemovedAndMaxLevelUpStopsAtTheCapOnTheEquipmentInfoPage()
    {
        using (GameRun run = Player())
        {
            const string inlay = "UI Root/equipmentinfoui(Clone)/content/CC/content/inlay";
            ServiceManager.AddItem(4301, 1);
            // The first weapon is the sword from Player; the first type-5 item is the gem the list
            // below shows as Ruby.
            ItemObject sword = Role.GetWeapons()[0];
            ItemObject ruby = Role.GetItemsByType(5)[0];
            // The detail of a hero's own equipment, as the hero page opens it, leads to its gems.
            EquitmentDetailController.getInstance().SetType(1);
            EquitmentDetailController.getInstance().SetData(sword);
            EquitmentDetailController.getInstance().InitUi();
            run.Do("click UI Root/equitmentdetailui(Clone)/inlay");
            // The inlay click closes the detail page and opens the equipment info page, which
            // starts with socket 0 empty.
            Assert.False(EquitmentDetailController.getInstance().GetUIInited);
            Assert.StartsWith("not found", run.Do("show " + inlay + "/gems/0"));

            run.Do("click " + inlay + "/icon/0/btn");
            Assert.Contains("text=\"Ruby\"", run.Do("show UI Root/choosegemui(Clone)/content/CC/list/0"));
            run.Do("click UI Root/choosegemui(Clone)/content/CC/list/0/btn");
            Assert.False(ChooseGemController.getInstance().GetUIInited);
            Assert.Contains("text=\"200\"", run.Do("show " + inlay + "/gems/0/prop/hp/num"));
            // Inlaying writes the sword's id into the ruby's equipitemid; taking it out writes 0
            // back.
            Assert.Equal((long)sword.id, (long)DBVersionManager.Command("SELECT equipitemid FROM item WHERE id = $id", "$id", ruby.id).ExecuteScalar());

            run.Do("click " + inlay + "/gems/0/0");
            Assert.StartsWith("not found", run.Do("show " + inlay + "/gems/0"));
            Assert.Equal(0L, (long)DBVersionManager.Command("SELECT equipitemid FROM item WHERE id = $id", "$id", ruby.id).ExecuteScalar());

            // The upgrade tab's max level-up stops at the cap.
            ServiceManager.AddGold(399);
            run.Do("click UI Root/equipmentinfoui(Clone)/content/LB/content/tab/1/off");
            run.Do("click UI Root/equipmentinfoui(Clone)/content/CC/content/upgrade/btn2");
            run.Do("click UI Root/maxupgradeui(Clone)/content/CC/btnok");
            run.Wait(0.5f);
            Assert.Equal(19, sword.addlevel);
            Assert.Contains("text=\"Lv.20/20\"", run.Do("show UI Root/equipmentinfoui(Clone)/content/CC/content/upgrade/level/num"));
        }
    }

    [Fact]
    public void LevelRewardIsGivenFreeOrOnlyWhenItsPaymentGoesThrough()
    {
        using (GameRun run = Player())
        {
            const string popup = "UI Root/upgradereward(Clone)/content/CC";
            // Two offers are queued, (1, 10, 1) and (2, 20, 2); the first shown has btnget and
            // gives 5000 coin and 10 gold for free.
            UpGradeRewardController.getInstance().SetOpentype(1, 10, 1);
            UpGradeRewardController.getInstance().SetOpentype(2, 20, 2);
            UpGradeRewardController.getInstance().InitUI();
            Assert.Contains("text=\"5000\"", run.Do("show " + popup + "/items/0/num"));
            run.Do("click " + popup + "/btnget");
            Assert.Equal(5000, Role.GetCoin());
            Assert.Equal(10, Role.GetGold());

            // The queued paid offer shows next; an unpaid answer closes it with nothing given.
            run.Wait(0.5f);
            Assert.StartsWith("not found", run.Do("show " + popup + "/btnget"));
            run.Do("click " + popup + "/btnbuy");
            run.Wait(0.1f);
            Assert.False(UpGradeRewardController.getInstance().GetUIInited);
            Assert.Equal(5000, Role.GetCoin());
            Assert.Equal(0, Role.GetItemNum(4005));

            UpGradeRewardController.getInstance().SetOpentype(2, 20, 2);
            UpGradeRewardController.getInstance().InitUI();
            // Set before the buy click; this time the same offer adds 10000 coin and one 4005.
            DXIGame.answerPaidOnce = true;
            run.Do("click " + popup + "/btnbuy");
            run.Wait(0.1f);
            Assert.Equal(15000, Role.GetCoin());
            Assert.Equal(1, Role.GetItemNum(4005));
        }
    }
}
