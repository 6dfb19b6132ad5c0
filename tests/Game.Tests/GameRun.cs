using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, in a fresh scene, and keeps what it logs. The save folder
/// is one for the whole test run, as GameConfig fixes the save's path once.
/// </summary>
public sealed class GameRun : IDisposable
{
    private readonly StringWriter mLog = new StringWriter();
    private readonly TextWriter mConsole = Console.Out;
    public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public GameRun(string wwwRoot = null)
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("WWW_ROOT", wwwRoot);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        PastTutorial();
        Console.SetOut(mLog);
    }

    /// <summary>
    /// Marks the save's player past the two tutorial fights, so that the start goes to the main
    /// city; a test of a new player deletes the save after this.
    /// </summary>
    public static void PastTutorial()
    {
        DBVersionManager.CloseLocalDB();
        DBVersionManager.OpenLocalDB();
        if (Role.GetUserGuideStep() == 0)
        {
            Role.UpdateGuideStepInfo(1, 3);
        }
        DBVersionManager.CloseLocalDB();
    }

    /// <summary>
    /// Starts the game on a new save past the tutorial; the start enters the hub, which stands a
    /// default hero in slot 1.
    /// </summary>
    public static GameRun NewSave()
    {
        GameRun run = new GameRun();
        DBVersionManager.CloseLocalDB();
        File.Delete(GameConfig.DBUserInfoLocalPath);
        PastTutorial();
        return run.Start();
    }

    /// <summary>
    /// Starts the game for a new player: the save file is gone before the start, and again after
    /// it, as the start enters the hub, which stands a default hero in slot 1 (the hub closes).
    /// </summary>
    public static GameRun NewPlayer()
    {
        GameRun run = NewSave();
        UIManager.CloseAll();
        DBVersionManager.CloseLocalDB();
        File.Delete(GameConfig.DBUserInfoLocalPath);
        DBVersionManager.OpenLocalDB();
        return run;
    }

    /// <summary>A new player past the tutorial with Kael (controlled), Lyra and the companion Pip in the formation.</summary>
    public static GameRun NewPlayerWithTeam()
    {
        GameRun run = NewPlayer();
        PastTutorial();
        DBVersionManager.OpenLocalDB();
        int[] heroes = { 3000015, 3000016, 3100001 };
        int[] slots = { 1, 2, 4 };
        for (int i = 0; i < heroes.Length; i++)
        {
            NpcObject npc = new NpcObject();
            npc.id = ServiceManager.ServiceScene.GetRandomNpcId();
            npc.npcId = heroes[i];
            npc.level = 1;
            npc.isFormation = slots[i];
            npc.isBaby = slots[i] == 4 ? 1 : 0;
            Role.AddNpcs(npc);
            ServiceManager.InsertNpcInfo(npc);
        }
        return run;
    }

    /// <summary>Quits as the player does and starts again on the same save.</summary>
    public static GameRun Restart(GameRun run)
    {
        run.Do("quit");
        run.Dispose();
        return new GameRun().Start();
    }

    /// <summary>The save's player.</summary>
    public static RoleObject Role
    {
        get { return ServiceManager.ServiceScene.GetMainRole(); }
    }

    public string Log
    {
        get { return mLog.ToString(); }
    }

    public GameRun Start(float seconds = 1f)
    {
        GamePlayer.Start();
        return Wait(seconds);
    }

    public GameRun Wait(float seconds)
    {
        EngineLoop.Run(seconds);
        return this;
    }

    /// <summary>Runs a player command line and returns what it printed.</summary>
    public string Do(string line)
    {
        StringWriter output = new StringWriter();
        GamePlayer.Execute(line, output);
        return output.ToString();
    }

    /// <summary>The screens still open are closed while their objects are there, then the run ends.</summary>
    public void Dispose()
    {
        UIManager.CloseAll();
        Console.SetOut(mConsole);
        EngineLoop.Reset();
    }
}
