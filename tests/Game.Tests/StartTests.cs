/*
 * Starts the game against config folders and checks that Config.xml is read into GameConfig. It
 * also checks that LSharpInterface.Init still appears in the log when the config is missing or the
 * config or unforce XML is malformed. Later tests listen on the static client dispatcher for the
 * pay answer and the quit event, then remove their listener.
 */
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
            Assert.Equal("https://data.example/cdn/DragonFighter", GameConfig.GetAssetUrl());
            Assert.Equal(2, GameConfig.GetChargeType());
            Assert.Equal("local", GameConfig.GetChannelId());
            Assert.Contains("LSharpInterface.Init", run.Log);
        }
    }

    [Fact]
    public void MissingConfigServerStillReachesInit()
    {
        // An empty root holds no config, so the fetch fails with a net error, yet start-up carries
        // on.
        string empty = Directory.CreateTempSubdirectory().FullName;
        using (GameRun run = new GameRun(empty).Start())
        {
            Assert.Contains("Config www net error", run.Log);
            Assert.Contains("LSharpInterface.Init", run.Log);
        }
    }

    [Fact]
    public void MalformedConfigOrUnforceListStillReachesInit()
    {
        string cdn = Path.Combine("stubs", "cdn", "data.example", "cdn", "DragonFighter");
        // Each case holds the config text, the unforce text and the log line expected.
        string config = File.ReadAllText(Path.Combine(FindUp(cdn), "Config", "Config.xml"));
        // A non-numeric ChargeType id with a well-formed unforce file fails the config. A good
        // config with an unclosed unforce root fails only the unforce file.
        string[][] cases =
        {
            new[] { config.Replace("<ChargeType id=\"2\"", "<ChargeType id=\"two\""), "<root />", "xml format error" },
            new[] { config, "<root>", "unforce xml format error" },
        };
        foreach (string[] files in cases)
        {
            // Each case gets a fresh root laid out like the stubs, so the run finds Config and
            // unforce under it.
            string root = Directory.CreateTempSubdirectory().FullName;
            string game = Path.Combine(root, "data.example", "cdn", "DragonFighter");
            Directory.CreateDirectory(Path.Combine(game, "Config"));
            Directory.CreateDirectory(Path.Combine(game, "unforce"));
            File.WriteAllText(Path.Combine(game, "Config", "Config.xml"), files[0]);
            File.WriteAllText(Path.Combine(game, "unforce", "UnforceAndroidXML.xml"), files[1]);
            using (GameRun run = new GameRun(root).Start())
            {
                Assert.Contains(files[2], run.Log);
                Assert.Contains("LSharpInterface.Init", run.Log);
            }
        }
    }

    /// <summary>The folder at PATH below the first parent of the working folder that has it.</summary>
    private static string FindUp(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
        // Climbs one parent at a time from the working folder until PATH exists below it.
        while (!Directory.Exists(Path.Combine(dir.FullName, path)))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, path);
    }

    [Fact]
    public void UnpaidAndPaidAnswersReachPayCallBackListeners()
    {
        using (GameRun run = new GameRun().Start())
        {
            string answer = null;
            ObjectDelegate listener = id => answer = (string)id;
            IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", listener);
            // Time is frozen first to show that the answer sets timeScale back to 1. The answer
            // arrives after the wait, not during Pay, and unpaid comes as -1.
            Time.timeScale = 0;
            DXIGame.Pay(IAPPropID.Gold_20);
            Assert.Null(answer);
            run.Wait(0.1f);
            Assert.Equal("-1", answer);
            Assert.Equal(1, Time.timeScale);

            // The flag also governs RENBENEXGame.Pay, and a paid answer carries the product id.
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
            // Escape and quit each dispatch Event_QuitGame once, so the count goes to 1 and then
            // 2.
            run.Do("key Escape");
            Assert.Equal(1, quits);
            run.Do("quit");
            Assert.Equal(2, quits);
            IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", listener);
        }
    }
}
