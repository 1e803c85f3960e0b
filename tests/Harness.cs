using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host in a test: a fresh data folder, the scenes registered, the Menu loaded, and the same
/// typed commands as the console program.
/// </summary>
public class Harness : IDisposable
{
    public readonly string Folder;
    public readonly Commands Commands = new Commands();

    public Harness()
    {
        Folder = Directory.CreateTempSubdirectory("game").FullName;
        Restart();
    }

    /// <summary>Starts the host again on the same data folder (PlayerPrefs, saves and statistics kept).</summary>
    public void Restart()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Menu");
    }

    /// <summary>Runs the commands in order; returns what they printed, one a line.</summary>
    public string Run(params string[] lines)
    {
        string res = "";
        foreach (string line in lines)
            res += Commands.Run(line) + "\n";
        return res.Trim('\n');
    }

    public string Screen() => Commands.Screen();

    public void Wait(float seconds) => Engine.Wait(seconds);

    /// <summary>Waits for the intro video, skips it: the main menu shows.</summary>
    public void SkipIntro() => Run("wait 10", "click Skip", "wait 1");

    /// <summary>Menu → NewGame → LeaderN → Choose → Main (skipping the intro first if the menu is not shown).</summary>
    public void StartGame(int leader)
    {
        if (Commands.Find("NewGame") == null)
            SkipIntro();
        Run("click NewGame", "wait 1", "click Leader" + leader, "wait 1", "click Choose", "wait 2");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    public void Dispose() => Directory.Delete(Folder, true);
}
