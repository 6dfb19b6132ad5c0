/*
 * Checks what the save keeps and what it announces. Each case starts a new player through GameRun
 * and changes balances, heroes, items and formation through ServiceManager and the role object. It
 * reads them back from memory, from the save database with SQL, or after Restart, which quits and
 * starts again on the same save file. Count wraps an action with a listener on one client event.
 * Cases that restart keep the GameRun in a variable and dispose the last one by hand, since
 * Restart disposes the run it is given.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;
using static GameRun;

public class SaveTests
{
    /// <summary>
    /// Returns how many times the named event fired while the action ran, counted by a closure over
    /// a local.
    /// </summary>
    private static int Count(string eventName, System.Action action)
    {
        int count = 0;
        ObjectDelegate listener = o => count++;
        // The listener is added just before and removed just after the action, so only dispatches
        // made during the action are counted.
        IClientEventManager.ClientDispatcher.AddEventListener(eventName, listener);
        action();
        IClientEventManager.ClientDispatcher.RemoveEventListener(eventName, listener);
        return count;
    }

    [Fact]
    public void SecondStartFindsTheSameCoinGoldHeroesAndItems()
    {
        GameRun run = GameRun.NewPlayer();
        // A new player has a save file, no coins, occupation 4000001, guide step 0 and no hero in
        // slot 1.
        Assert.True(File.Exists(GameConfig.DBUserInfoLocalPath));
        Assert.Equal(0, Role.GetCoin());
        Assert.Equal(4000001, Role.GetOcc());
        Assert.Equal(0, Role.GetUserGuideStep());
        Assert.Null(Role.GetMainHeroNpc());

        ServiceManager.AddCoin(500);
        ServiceManager.AddGold(20);
        ServiceManager.AddNPC(3000016);
        ServiceManager.AddItem(4005, 2);
        ServiceManager.AddItem(4101, 1);
        ServiceManager.AddOcc(4000007);
        Role.MarkSign("1-0");
        Role.SetVip(2);
        Role.UpdateGuideStepInfo(1, 3);
        // This hero is added with AddNpcs alone, without the InsertNpcInfo call that TwoHeroSave
        // and the formation case make.
        NpcObject tutorialHero = new NpcObject();
        tutorialHero.id = ServiceManager.ServiceScene.GetRandomNpcId();
        tutorialHero.npcId = 3000017;
        tutorialHero.isFormation = 1;
        Role.AddNpcs(tutorialHero);

        // The reassignment keeps the live run in the variable, so the Dispose at the end closes
        // the run that Restart started.
        run = Restart(run);
        Assert.Equal(500, Role.GetCoin());
        Assert.Equal(20, Role.GetGold());
        Assert.Equal(2, Role.GetVip());
        Assert.Equal(2, Role.GetUserGuideStep());
        Assert.Equal(new List<int> { 4000001, 4000007 }, Role.GetOccs());
        Assert.Equal(new List<string> { "1-0" }, Role.GetSign());
        // Only Lyra is out of formation; she comes back at level 1 from AddNPC.
        NpcObject hero = Assert.Single(Role.GetUnFormationNpc());
        Assert.Equal(3000016, hero.npcId);
        Assert.Equal(1, hero.level);
        // The tutorial's hero is not kept: the hub stood its default hero in slot 1.
        Assert.Equal(3000015, Role.GetMainHeroNpc().npcId);
        Assert.Equal(2, Role.GetItemNum(4005));
        // Of the items added, only 4101 is a weapon; 4005 is counted by GetItemNum instead.
        Assert.Equal(4101, Assert.Single(Role.GetWeapons()).itemid);
        // New instance ids still come out above the ids kept in the save after the restart.
        Assert.True(ServiceManager.ServiceScene.GetRandomNpcId() > hero.id);
        run.Dispose();
    }

    [Fact]
    public void BalancesAndItemsChangeByTheAmountsGivenAndAnnounceIt()
    {
        using (GameRun.NewPlayer())
        {
            // Each balance change fires one property event, the negative AddCoin too, so three in
            // all: coins end at 1000 - 300 = 700.
            Assert.Equal(3, Count("Event_MainPropertyChange", () =>
            {
                ServiceManager.AddCoin(1000);
                Role.AddCoin(-300);
                ServiceManager.AddGold(499);
            }));
            Assert.Equal(700, Role.GetCoin());
            Assert.Equal(499, Role.GetGold());
            Assert.Equal(1, Count("Event_VipChange", () => Role.SetVip(1)));
            Assert.Equal(1, Count("Event_OccChange", () => ServiceManager.AddOcc(4000007)));

            // Amounts add up per item id: 3 + 1 - 1 = 3. An id never added, such as 4001, reads 0.
            ServiceManager.AddItem(4005, 3);
            ServiceManager.AddItem(4005, 1);
            Role.DelItem(4005, 1);
            Assert.Equal(3, Role.GetItemNum(4005));
            Assert.Equal(0, Role.GetItemNum(4001));
            ServiceManager.AddItem(4301, 2);
            // Adding 2 of item 4301 gives two entries under type 5, and neither 4005 nor 4301
            // counts as a weapon.
            Assert.Equal(2, Role.GetItemsByType(5).Count);
            Assert.Empty(Role.GetWeapons());

            // The lower combo and star written second do not replace the higher ones: the database
            // keeps 12 and 3.
            Role.SetCombo(12);
            Role.SetCombo(5);
            Role.UpdateMission(0, 1, 1, 3);
            Role.UpdateMission(0, 1, 1, 1);
            // ExecuteScalar gives back a long, hence 12L, taken from the first row of the role
            // table.
            Assert.Equal(12L, DBVersionManager.Command("SELECT combo FROM role").ExecuteScalar());
            Assert.Equal(3L, DBVersionManager.Command("SELECT star FROM mission").ExecuteScalar());
        }
    }

    [Fact]
    public void ShopListsAreLiveAndConfigListsFresh()
    {
        using (GameRun.NewPlayer())
        {
            // The list returned earlier already holds the shop set after it, so the role hands out
            // its own list.
            List<string> bought = Role.GetAstrictshops();
            Role.SetAstrictshop("1024");
            Assert.Equal(new List<string> { "1024" }, bought);

            // Clearing the returned list leaves the next call's list whole, so the config builds a
            // new list on each call.
            List<int> tabs = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();
            tabs.Clear();
            Assert.Equal(new List<int> { 1024, 1025, 1026 }, ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId());
        }
    }

    [Fact]
    public void LevelUpsChangeTheHeldObjectsAndAreKept()
    {
        // The same hand-disposed run pattern as the first case, since Restart replaces it.
        GameRun run = GameRun.NewPlayer();
        ServiceManager.AddNPC(3000015);
        ServiceManager.AddItem(4101, 1);
        NpcObject hero = Role.GetUnFormationNpc()[0];
        ItemObject sword = Role.GetWeapons()[0];
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(3000015);
        int hp = Role.GetHeroHp(hero);

        // A hero level up fires one power event, adds the hero's hp_inc to its HP and changes the
        // held NpcObject itself, as GetNpcById returns the same object.
        Assert.Equal(1, Count("Event_PowerChange", () => Role.SetHeroLevelUp(hero)));
        Assert.Equal(2, hero.level);
        Assert.Equal(hp + data.hp_inc, Role.GetHeroHp(hero));
        Assert.Same(hero, Role.GetNpcById(hero.id));
        // A normal level up then a super level up by 3 give addlevel 4, that is 0 + 1 + 3, and the
        // weapon list still holds the same object.
        Role.SetEquipLevelUp(sword);
        Role.SetSuperEquipLevelUp(sword, 3);
        Assert.Equal(4, sword.addlevel);
        Assert.Same(sword, Role.GetWeapons()[0]);

        run = Restart(run);
        hero = Role.GetUnFormationNpc()[0];
        Assert.Equal(2, hero.level);
        Assert.Equal(4, Role.GetWeapons()[0].addlevel);
        // A super level up on the restarted save takes the hero straight to its levelmax.
        Role.SetHeroSuperLevelUp(hero);
        Assert.Equal(data.levelmax, hero.level);
        run.Dispose();
    }

    [Fact]
    public void FormationSlotsAndEquipmentFollowTheHeroes()
    {
        GameRun run = GameRun.NewPlayer();
        // Four heroes fill slots 1 to 4; the one in slot 4 is flagged as the baby.
        NpcObject[] team = new NpcObject[4];
        int[] heroes = { 3000015, 3000016, 3000017, 3100001 };
        for (int i = 0; i < 4; i++)
        {
            team[i] = new NpcObject();
            team[i].id = ServiceManager.ServiceScene.GetRandomNpcId();
            team[i].npcId = heroes[i];
            team[i].level = 1;
            team[i].isFormation = i + 1;
            team[i].isBaby = i == 3 ? 1 : 0;
            Role.AddNpcs(team[i]);
            ServiceManager.InsertNpcInfo(team[i]);
        }
        // Slot 1 is the main hero. The baby is kept apart from the formation, so the formation
        // counts three.
        Assert.Same(team[0], Role.GetMainHeroNpc());
        Assert.Equal(3, Role.GetFormationNpc().Count);
        Assert.Same(team[3], Role.GetFormationBabyNpc());
        Assert.Empty(Role.GetUnFormationNpc());

        // Once taken off, Lyra becomes the single hero out of formation. The baby taken off is not
        // listed there, and the baby slot reads null.
        Role.SetHeroFormationOff(team[1]);
        Role.SetHeroFormationOff(team[3]);
        Assert.DoesNotContain(team[1], Role.GetFormationNpc());
        Assert.Same(team[1], Assert.Single(Role.GetUnFormationNpc()));
        Assert.Null(Role.GetFormationBabyNpc());

        // Weapons come back in the order added, so sword is 4101 and blade 4102.
        ServiceManager.AddItem(4101, 1);
        ServiceManager.AddItem(4102, 1);
        ItemObject sword = Role.GetWeapons()[0];
        ItemObject blade = Role.GetWeapons()[1];
        int attack = Role.GetHeroAttack(team[0]);
        int otherAttack = Role.GetHeroAttack(team[2]);
        int power = Role.GetUserPower();
        // Equipping the blade on the same hero frees the sword, so its equipheroid returns to 0
        // and the hero holds only the blade.
        Role.SetHeroWeapon(team[0], sword);
        Role.SetHeroWeapon(team[0], blade);
        Assert.Equal(0, sword.equipheroid);
        Assert.Same(blade, Role.GetWeaponByEquitHeroId(team[0].id));
        EquitmentData bladeData = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(4102);
        // The hero's attack rises by the blade's first base prop, and the user's power by
        // LHelp.GetHeroPower of that value.
        Assert.Equal(attack + bladeData.baseprops[0].PropValue, Role.GetHeroAttack(team[0]));
        Assert.Equal(power + LHelp.GetHeroPower(bladeData.baseprops[0].PropValue, 0), Role.GetUserPower());
        // Another hero's attack is unchanged by the weapon swap.
        Assert.Equal(otherAttack, Role.GetHeroAttack(team[2]));
        // The tutorial's baby has no instance id: the free sword is not its own.
        NpcObject tutorialBaby = new NpcObject { npcId = 3100001, level = 1 };
        Assert.Equal(ConfigManager.Instance.HeroConfigClass.GetHeroData(3100001).attack, Role.GetHeroAttack(tutorialBaby));

        run = Restart(run);
        // After the restart the formation counts only the two heroes left in it, and the main hero
        // still holds 4102.
        Assert.Equal(2, Role.GetFormationNpc().Count);
        Assert.Equal(4102, Role.GetWeaponByEquitHeroId(Role.GetMainHeroNpc().id).itemid);
        run.Dispose();
    }
}
