/*
 * Checks the UI layer by opening screens through controller singletons and then inspecting them
 * with GameRun.Do. "show path" returns a text dump of the node tree, or text starting with "not
 * found", and "click path" simulates a button press. The cases cover message box callbacks and
 * closing order, repeated open and close calls, tips, hints, and table texts. The helper tests
 * check the digit-sprite layout for power numbers and the card sort order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UIFrameworkTests
{
    /// <summary>
    /// Scene path where the instantiated message box sits under the UI root.
    /// </summary>
    private const string MsgBoxPath = "UI Root/msgboxui(Clone)";

    [Fact]
    public void MessageBoxShowsItsTextAndEachButtonClosesItAndRunsItsCallBack()
    {
        using (GameRun run = new GameRun().Start())
        {
            string ran = null;
            MsgBoxController.getInstance().SetContent("Not enough coin", () => ran = "ok", () => ran = "cancel");
            MsgBoxController.getInstance().InitUI();
            // The show dump names each node with its component and label text.
            Assert.Contains("txt [UILabel] text=\"Not enough coin\"", run.Do("show " + MsgBoxPath));

            // Continue must run the ok callback and close the box.
            run.Do("click " + MsgBoxPath + "/content/CC/btncontinue");
            Assert.Equal("ok", ran);
            Assert.False(MsgBoxController.getInstance().GetUIInited);
            Assert.StartsWith("not found", run.Do("show " + MsgBoxPath));

            // A cancel that opens the next box: the closing box is gone before the callback runs.
            MsgBoxController.getInstance().SetContent("first", null, () =>
            {
                MsgBoxController.getInstance().SetContent("second", null, () => ran = "second closed");
                MsgBoxController.getInstance().InitUI();
            });
            // Opens the first box; its cancel callback opens the second.
            MsgBoxController.getInstance().InitUI();
            run.Do("click " + MsgBoxPath + "/content/CC/btnclose");
            Assert.Contains("text=\"second\"", run.Do("show " + MsgBoxPath));
            run.Do("click " + MsgBoxPath + "/content/CC/btnclose");
            // Closing the second box runs only its own cancel callback.
            Assert.Equal("second closed", ran);
            Assert.StartsWith("not found", run.Do("show " + MsgBoxPath));
        }
    }

    [Fact]
    public void SecondInitUIWhileOpenBuildsNothingNewAndCloseUIOfAClosedPathIsIgnored()
    {
        using (GameRun run = new GameRun().Start())
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            int before = uiRoot.childCount;
            TipsController.getInstance().InitUI(TipsType.Type_Hero, 3000015);
            MsgBoxController.getInstance().SetContent("a", null, null);
            MsgBoxController.getInstance().InitUI();
            // A second InitUI while the box is already open must not build another copy.
            MsgBoxController.getInstance().InitUI();
            run.Wait(0.1f);
            // Tips and message box each add exactly one child: before + 2.
            Assert.Equal(before + 2, uiRoot.childCount);
            // The message box, opened last, must draw above the tips panel.
            Assert.True(uiRoot.Find("msgboxui(Clone)").GetComponent<UIPanel>().depth > uiRoot.Find("herotipsui(Clone)").GetComponent<UIPanel>().depth);

            // Closing a path that was never opened changes nothing.
            UIManager.CloseUI("force/ui/storyui/storyui");
            // Wait before counting, since Unity's Object.Destroy takes effect only at the end of a
            // frame.
            run.Wait(0.1f);
            Assert.Equal(before + 2, uiRoot.childCount);
            UIManager.CloseUI("force/ui/msgboxui/msgboxui");
            // A second close of an already closed path is ignored, so only one child goes.
            UIManager.CloseUI("force/ui/msgboxui/msgboxui");
            run.Wait(0.1f);
            Assert.Equal(before + 1, uiRoot.childCount);
            Assert.True(TipsController.getInstance().GetUIInited);
            // Cleanup, so the tips screen does not outlive the test.
            TipsController.getInstance().DestroyUI();
        }
    }

    [Fact]
    public void TipsPopupClosesOnItsMask()
    {
        using (GameRun run = new GameRun().Start())
        {
            TipsController.getInstance().InitUI(TipsType.Type_Equip, 4001);
            // GetData returns the id that was passed to InitUI.
            Assert.Equal(4001, TipsController.getInstance().GetData());
            // Clicking the mask alone closes the tips popup.
            run.Do("click UI Root/herotipsui(Clone)/mask");
            Assert.False(TipsController.getInstance().GetUIInited);
            Assert.StartsWith("not found", run.Do("show UI Root/herotipsui(Clone)"));
        }
    }

    [Fact]
    public void TextsComeFromTheTableAndAMissingKeyGivesTheKey()
    {
        // The table entry is a format string, so 5 fills its placeholder to give "Lv.5".
        Assert.Equal("Lv.5", string.Format(TextItemManager.getInstance().GetText("levelformal1"), 5));
        // A key missing from the table comes back unchanged.
        Assert.Equal("no_such_text", TextItemManager.getInstance().GetText("no_such_text"));
    }

    [Fact]
    public void HintsShowAndGoAway()
    {
        using (GameRun run = new GameRun().Start())
        {
            MsgHintController.getInstance().Hint("saved");
            // This one is due one game second later, unlike the immediate "saved" hint.
            MsgHintController.getInstance().DelayHint("later", 1f);
            Assert.Contains("text=\"saved\"", run.Do("show UI Root"));
            // At 1.2 s the delayed hint is showing.
            run.Wait(1.2f);
            string shown = run.Do("show UI Root");
            Assert.Contains("text=\"later\"", shown);
            run.Wait(2f);
            // Two seconds later no hint node remains under the UI root.
            Assert.DoesNotContain("msghintui", run.Do("show UI Root"));
        }
    }
}

public class HelperRuleTests
{
    [Fact]
    public void PowerDigitsHideTheZerosInFrontOnly()
    {
        using (GameRun run = new GameRun().Start())
        {
            GameObject row = new GameObject("row");
            UISprite[] sprites = new UISprite[6];
            for (int i = 0; i < sprites.Length; i++)
            {
                GameObject digit = new GameObject(i.ToString());
                digit.transform.parent = row.transform;
                sprites[i] = digit.AddComponent<UISprite>();
            }
            LHelp.SetFightPowerNum("gj", LabelHelp.ParseNum(1005), sprites);
            // 1005 fills slots from index 0 with the ones digit first: 5, 0, 0, 1.
            Assert.Equal(new[] { "gj5", "gj0", "gj0", "gj1" }, System.Array.ConvertAll(sprites, s => s.spriteName)[0..4]);
            // Four digits stay shown and the two unused leading slots are hidden; inner zeros stay
            // visible.
            Assert.Equal(new[] { true, true, true, true, false, false }, System.Array.ConvertAll(sprites, s => s.gameObject.activeSelf));
            LHelp.SetFightPowerNum("gj", LabelHelp.ParseNum(0), sprites);
            // Zero keeps a single digit visible.
            Assert.Equal(new[] { true, false, false, false, false, false }, System.Array.ConvertAll(sprites, s => s.gameObject.activeSelf));
        }
    }

    [Fact]
    public void CardsSortBestQualityThenLevelFirstIntoANewList()
    {
        using (GameRun run = new GameRun().Start())
        {
            HeroTable heroes = ConfigManager.Instance.HeroConfigClass;
            List<int> ids = heroes.GetAllHeroId();
            // Sorted by ascending quality, so ids[0] is the lowest quality and the last id the
            // highest.
            ids.Sort((a, b) => heroes.GetHeroData(a).quality.CompareTo(heroes.GetHeroData(b).quality));
            NpcObject weak = new NpcObject { npcId = ids[0], level = 9 };
            NpcObject strongLow = new NpcObject { npcId = ids[ids.Count - 1], level = 1 };
            NpcObject strongHigh = new NpcObject { npcId = ids[ids.Count - 1], level = 5 };
            List<NpcObject> npcs = new List<NpcObject> { weak, strongLow, strongHigh };
            List<NpcObject> sorted = LHelp.mFastHeroCountSort(npcs);
            // Higher quality comes first, then higher level within the same quality.
            Assert.Equal(new[] { strongHigh, strongLow, weak }, sorted);
            // The input list keeps its order, so the sort builds a new list.
            Assert.Same(weak, npcs[0]);
        }
    }
}
