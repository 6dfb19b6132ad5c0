using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReadsConfigXmlIntoGameConfigAndReachesInit()
    {
        using (GameRun run = new GameRun().Start())
        {
            // These values come from config.xml.
            Assert.Equal("http://data.example/cdn/DragonFighter", GameConfig.GetAssetUrl());
            Assert.Equal(2, GameConfig.GetChargeType());
            Assert.Equal("local", GameConfig.GetChannelId());
            Assert.Contains("LSharpInterface.Init", run.Log);
        }
    }

    [Fact]
    public void MissingConfigServerStillReachesInit()
    {
        // An empty directory has no config to serve. The error is logged and start still reaches
        // Init.
        string empty = Directory.CreateTempSubdirectory().FullName;
        using (GameRun run = new GameRun(empty).Start())
        {
            Assert.Contains("Config www net error", run.Log);
            Assert.Contains("LSharpInterface.Init", run.Log);
        }
    }

    [Fact]
    public void UnpaidAndPaidAnswersReachPayCallBackListeners()
    {
        using (GameRun run = new GameRun().Start())
        {
            string answer = null;
            ObjectDelegate listener = id => answer = (string)id;
            IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", listener);
            // Paying with time stopped: the answer arrives only after a wait, not within Pay, and
            // restores timeScale to 1.
            Time.timeScale = 0;
            DXIGame.Pay(IAPPropID.Gold_20);
            Assert.Null(answer);
            run.Wait(0.1f);
            // "-1" is the unpaid answer.
            Assert.Equal("-1", answer);
            Assert.Equal(1, Time.timeScale);

            // A paid answer carries the prop id back. RENBENEXGame answers through the same flag.
            DXIGame.answerPaidOnce = true;
            RENBENEXGame.Pay(IAPPropID.VIP_1);
            run.Wait(0.1f);
            Assert.Equal(IAPPropID.VIP_1, answer);
            IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", listener);
        }
    }

    [Fact]
    public void EscapeAndQuitDispatchQuitGame()
    {
        using (GameRun run = new GameRun().Start())
        {
            int quits = 0;
            ObjectDelegate listener = o => quits++;
            IClientEventManager.ClientDispatcher.AddEventListener("Event_QuitGame", listener);
            // Both the Escape key and a quit request dispatch Event_QuitGame once.
            run.Do("key Escape");
            Assert.Equal(1, quits);
            run.Do("quit");
            Assert.Equal(2, quits);
            IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", listener);
        }
    }
}
