/*
 * Checks that timed callbacks and registered scripts are driven by game time inside a GameRun,
 * which steps the game as the test calls Wait. Delays and enumerator callbacks must fire only once
 * their game-time delay has passed, slow motion included. Scripts added with
 * SceneScriptManager.Reg must tick until UnReg, and a level load must drop scene scripts and open
 * screens but keep DontDestroyOnLoad ones.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptRuntimeTests
{
    /// <summary>
    /// Test script that counts its ticks and records whether OnDestroy was called, so the tests can
    /// tell when the manager stops driving it.
    /// </summary>
    private class CountingMono : IMonoBase
    {
        public int updates;
        public bool destroyed;

        public override void Update()
        {
            // Base.Update runs first, so the base class's own per-tick work still happens besides
            // the count.
            base.Update();
            updates++;
        }

        public override void OnDestroy()
        {
            destroyed = true;
        }
    }

    [Fact]
    public void DelaysFireAtTheirGameTime()
    {
        using (GameRun run = new GameRun().Start())
        {
            List<string> fired = new List<string>();
            float start = Time.time;
            SceneScriptManager.DelayCall(0.5f, () => fired.Add("delay"));
            CSharpEnumerator.Instance.YieldReturn(1f, new IMonoBase.VoidDelegate(() => fired.Add("enumerator")));
            // After 0.45 game seconds, neither the 0.5 s delay nor the 1 s enumerator is due yet.
            run.Wait(0.45f);
            Assert.Empty(fired);
            // 0.45 + 0.1 = 0.55 s, which is past the 0.5 s delay but short of the 1 s enumerator.
            run.Wait(0.1f);
            Assert.Equal(new[] { "delay" }, fired);

            // Slow motion stretches game time: the enumerator's second passes later in real time.
            SceneScriptManager.TimeSlow(1f, 0.5f);
            // 0.8 s of waiting under slow motion is not yet enough to reach the enumerator's 1 s
            // of game time.
            run.Wait(0.8f);
            Assert.Single(fired);
            run.Wait(0.4f);
            Assert.Equal(new[] { "delay", "enumerator" }, fired);
            // Once the slow-motion period has ended, the time scale must be back to normal.
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Time.time - start >= 1f);
        }
    }

    [Fact]
    public void RegisteredScriptsTickUntilUnRegistered()
    {
        using (GameRun run = new GameRun().Start())
        {
            CountingMono mono = new CountingMono();
            SceneScriptManager.Reg(mono);
            run.Wait(1f);
            Assert.True(mono.Started);
            // This exact count is checked again after UnReg, to prove that ticking stops.
            Assert.Equal(45, mono.updates);
            Assert.InRange(mono.time, 0.99f, 1.01f);
            SceneScriptManager.UnReg(mono);
            // Unregistering null is expected to be ignored rather than throw.
            SceneScriptManager.UnReg(null);
            run.Wait(0.5f);
            Assert.Equal(45, mono.updates);
            Assert.True(mono.destroyed);
        }
    }

    [Fact]
    public void SceneChangeClosesScreensAndDropsTheSceneScripts()
    {
        using (GameRun run = new GameRun().Start())
        {
            CountingMono sceneMono = new CountingMono();
            CountingMono keptMono = new CountingMono();
            // Only this script is marked to survive the level load that follows.
            keptMono.DontDestroyOnLoad = true;
            SceneScriptManager.Reg(sceneMono);
            SceneScriptManager.Reg(keptMono);
            MsgBoxController.getInstance().SetContent("leaving", null, null);
            MsgBoxController.getInstance().InitUI();

            SwitchLevel.LoadLevel("LoadRes");
            run.Wait(0.5f);
            Assert.True(sceneMono.destroyed);
            Assert.False(keptMono.destroyed);
            // The kept script goes on ticking after the load, while the scene script stops.
            Assert.True(keptMono.updates > sceneMono.updates);
            Assert.False(MsgBoxController.getInstance().GetUIInited);
            Assert.Null(GameObject.Find("UI Root/msgboxui(Clone)"));
            Assert.NotNull(GameObject.Find("CSharpRoot"));
            // Unregistering here stops the kept script from ticking past the end of the test.
            SceneScriptManager.UnReg(keptMono);
        }
    }
}
