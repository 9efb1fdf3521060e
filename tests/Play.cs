using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the host's scenes registered, and drives the game as
/// the host does: typed commands, each followed by one frame. What the game prints is kept.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(output);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Loads the Game scene for that mode and level, and the mission scene it loads on top.
    /// </summary>
    protected static void StartMission(int mode, int level)
    {
        PlayerPrefs.SetInt("SELECTEDMODEINDEX", mode);
        PlayerPrefs.SetInt("SELECTEDLEVELINDEX", level);
        Load("Game");
        Engine.Frame();
    }

    protected static void Do(string command)
    {
        Program.Run(command);
    }

    protected static GameObject Go(string name)
    {
        return Program.Find(name);
    }

    protected static bool Shown(string name)
    {
        return Go(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Go(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
