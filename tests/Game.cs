/*
 * Runs the game inside the test process. Launch first puts the static state of ToolManager,
 * GlobalInfo and the SDK stub back to fixed start values, because statics outlive a test here. It
 * then starts a scene through Program.Start, and Play passes each command to Program.Run; both
 * return the console output that Capture collects. Save and Write read and write the PlayerInfo
 * save through DataSaver. Tests share these statics, so the assembly attribute turns off parallel
 * runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does, in this process: a launch starts a new run with the
/// statics a new process would have, and each call returns what the game printed.
/// </summary>
public static class Game
{
    public static string NewFolder()
    {
        // Each call gives a new path under the temp folder, named by a 32-digit GUID, so two tests
        // never share a save; the folder itself is not created here.
        return Path.Combine(Path.GetTempPath(), "crackegg-tests", Guid.NewGuid().ToString("N"));
    }

    public static string Launch(string data, string scene = "MainMenu", bool adsEnabled = true)
    {
        ToolManager.timeTool = ToolManager.hammerTool = ToolManager.musicTool = ToolManager.toolActive = ToolManager.helpClick = false;
        ToolManager.tool = "";
        ToolManager.helpTick = 0;
        ToolManager.timePass = ToolManager.timeSalve = 0;
        GlobalInfo.forceClick = 1;
        GlobalInfo.AudioON = true;
        GlobalInfo.shakeEnabled = false;
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = false;
        // Set before Program.Start, so the scene reads the chosen ad setting while it starts.
        com.brirevio.stubs.BrirevioSDK.adsEnabled = adsEnabled;
        return Capture(() => Program.Start(data, scene));
    }

    public static string Play(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Program.Run));
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The old writer is put back in finally, so output printed after a failed action still
        // reaches the console.
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static PlayerInfo Save
    {
        get { return DataSaver.loadData<PlayerInfo>(ToolManager.configFileName); }
    }

    public static void Write(PlayerInfo player)
    {
        DataSaver.saveData(player, ToolManager.configFileName);
    }

    public static string Label(string name)
    {
        // GameObject.Find gives null when no active object has the name, so a missing or inactive
        // label makes this throw rather than return empty text.
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
