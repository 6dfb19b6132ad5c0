/*
 * Plays the story dialog and the tutorial guide through their screens. The guide controller is a
 * static singleton held in a private _self field and reads its step from the save when built. So
 * FreshGuide ends and clears it whenever a test changes the saved guide progress; otherwise
 * getInstance would return the controller from before the change. The last test deletes the local
 * database to begin as a new player, then uses Restart to come back with the progress it saved.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameRun;

public class GuideTests
{
    private const string Story = "UI Root/storyui(Clone)/content/CB/content";
    private const string Guide = "UI Root/userguideui(Clone)";

    /// <summary>
    /// Ends the guide left by an earlier start, as the end of the program would: the next
    /// getInstance builds it anew from the saved step.
    /// </summary>
    private static void FreshGuide()
    {
        // Reads the static field by reflection; only a live instance is ended and cleared, so a
        // second FreshGuide in a row does nothing.
        FieldInfo self = typeof(UserGuideController).GetField("_self", BindingFlags.NonPublic | BindingFlags.Static);
        if (self.GetValue(null) != null)
        {
            UserGuideController.getInstance().UserGuideOver();
            self.SetValue(null, null);
        }
    }

    [Fact]
    public void StoryNextCompletesTheLineThenAdvancesAndTheCallBackRunsOnceTheStoryCloses()
    {
        using (GameRun run = new GameRun().Start())
        {
            int calls = 0;
            // The counter shows when the callback runs: not within 0.5 s of the last Next, but by
            // 1 s.
            StoryController.getInstance().SetStoryId(20, () => calls++);
            StoryController.getInstance().InitUI();
            run.Wait(1f);
            string shown = run.Do("show " + Story);
            Assert.Contains("Name [UILabel] text=\"Ogre King\"", shown);
            // After 1 s the name shows but the line is still being typed, so the first Next
            // completes the line and the second moves to the next speaker.
            Assert.DoesNotContain("text=\"This den is mine!\"", shown);

            run.Do("click " + Story + "/Next");
            Assert.Contains("Label [UILabel] text=\"This den is mine!\"", run.Do("show " + Story));
            run.Do("click " + Story + "/Next");
            Assert.Contains("Name [UILabel] text=\"Kael\"", run.Do("show " + Story));
            // Two seconds let the next line type out without a click.
            run.Wait(2f);
            Assert.Contains("Label [UILabel] text=\"Not for long.\"", run.Do("show " + Story));

            run.Do("click " + Story + "/Next");
            run.Wait(0.5f);
            Assert.Equal(0, calls);
            run.Wait(0.5f);
            Assert.Equal(1, calls);
            Assert.False(StoryController.getInstance().GetUIInited);
            Assert.StartsWith("not found", run.Do("show UI Root/storyui(Clone)"));
        }
    }

    [Fact]
    public void AGuideStepHighlightsItsControlAndItsClickSavesTheStepAndGrantsItsReward()
    {
        using (GameRun run = new GameRun().Start())
        {
            // As after the first tutorial fight, which saves its key entry (0, 7).
            Role.UpdateGuideStepInfo(0, 7);
            FreshGuide();
            UserGuideController guide = UserGuideController.getInstance();
            // A guide built after entry (0, 7) starts at step 1.
            Assert.Equal(1, guide.GetStep());
            int closed = 0;
            // Counts closes, so the test can see exactly one once the step's screen has gone.
            guide.CloseDelegate = () => closed++;
            int swords = Role.GetWeapons().Count;
            FightEquipController.getInstance().SetData(4101);
            FightEquipController.getInstance().InitUI();
            Assert.Contains("name [UILabel] text=\"Iron Sword\"", run.Do("show UI Root/fightequipui(Clone)"));

            guide.CheckStep(1, 1);
            run.Wait(0.3f);
            Assert.Contains("Label [UILabel] text=\"A new weapon! Take it.\"", run.Do("show " + Guide));
            run.Do("click " + Guide + "/content/CC/btn");
            // One click on the guide's button grants the weapon, saves step 2 and closes the
            // equipment popup.
            Assert.Equal(swords + 1, Role.GetWeapons().Count);
            Assert.Equal(2, Role.GetUserGuideStep());
            Assert.False(FightEquipController.getInstance().GetUIInited);

            run.Wait(0.3f);
            Assert.Equal(1, closed);
            Assert.Equal(2, guide.GetCurIndex());
            Assert.StartsWith("not found", run.Do("show " + Guide));
            // The delegate is cleared and the guide ended, so the next test sees neither this
            // callback nor this step.
            guide.CloseDelegate = null;
            UIManager.CloseAll();
            FreshGuide();
        }
    }

    [Fact]
    public void ANewPlayerStartsInTheFirstTutorialFightOneWhoLeftTheSecondInItAgainAndAPlayerPastThemInTheCity()
    {
        GameRun run = new GameRun();
        // The database is closed before its file is deleted; the next Start then creates a new
        // save.
        DBVersionManager.CloseLocalDB();
        File.Delete(GameConfig.DBUserInfoLocalPath);
        FreshGuide();
        run.Start(2f);
        Assert.Equal(0, Role.GetUserGuideStep());
        // A new save starts in the tutorial fight controlling 3000016; after entry (0, 7) the
        // restart controls 3000015 instead.
        Assert.Equal(3000016, FightManager.GetInstance().GetMainHero().heroId);
        run.Do("click " + Story + "/Next");
        Assert.Contains("Label [UILabel] text=\"Goblins on the road! Stay behind me.\"", run.Do("show " + Story));
        run.Do("click " + Story + "/Next");
        run.Wait(1.5f);
        Assert.Contains("Label [UILabel] text=\"Drag here to move.\"", run.Do("show " + Guide));
        // The attack step's text has two pages: the next button turns to the second, the back
        // button back to the first.
        run.Do("click " + Guide + "/content/LB/InputManager");
        run.Wait(6f);
        run.Do("click " + Story + "/Next");
        run.Wait(2f);
        run.Do("click " + Guide + "/content/CC/content/NextBtn");
        Assert.Contains("Label [UILabel] text=\"Keep tapping for combos.\"", run.Do("show " + Guide));
        run.Do("click " + Guide + "/content/CC/content/PreBtn");
        Assert.Contains("Label [UILabel] text=\"Tap to attack.\"", run.Do("show " + Guide));
        // The fight is left as the game leaves it before the guide is reset and the run restarted.
        IHelp.SetFightOver(true);
        SwitchLevel.LoadLevel("Main");
        FreshGuide();

        // The first fight's end saves its key entry (0, 7) before the second fight.
        Role.UpdateGuideStepInfo(0, 7);
        run = Restart(run).Wait(2f);
        Assert.Equal(3000015, FightManager.GetInstance().GetMainHero().heroId);
        run.Do("click " + Story + "/Next");
        Assert.Contains("Label [UILabel] text=\"The gate is held by goblins.\"", run.Do("show " + Story));
        run.Do("click " + Story + "/Next");
        run.Wait(1f);
        IHelp.SetFightOver(true);
        SwitchLevel.LoadLevel("Main");
        FreshGuide();

        // Entry (1, 3) puts the player past both fights: the restart shows step 2, no
        // FightContainer and the main city open.
        Role.UpdateGuideStepInfo(1, 3);
        using (run = Restart(run))
        {
            Assert.Equal(2, Role.GetUserGuideStep());
            Assert.Null(GameObject.Find("FightContainer"));
            Assert.NotNull(GameObject.Find("UI Root/maincityui(Clone)"));
        }
    }
}
