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
        if (ServiceManager.ServiceScene.GetMainRole().GetUserGuideStep() == 0)
        {
            ServiceManager.ServiceScene.GetMainRole().UpdateGuideStepInfo(1, 3);
        }
        DBVersionManager.CloseLocalDB();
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
