// Test helpers: the host is reset before each test and the example's scenes are registered.
// Tests run one at a time: the game keeps static singletons.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.RegisterAll();
    }

    public void Dispose() { Host.Reset(); }

    /// <summary>Loads a scene as the game would, and runs its first frame (Start).</summary>
    protected static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Boots through "Global" to the start screen, with the global object alive.</summary>
    protected static void Boot()
    {
        Load("Global");
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Start", 2));
        Host.Frame();
    }

    /// <summary>A returning player through the start screen's Play to the main menu (draws seeded).</summary>
    protected static void ToMenu()
    {
        PlayerPrefs.SetInt("New_Guide", 0);
        Boot();
        UnityEngine.Random.InitState(1);
        Tap("Canvas/Play");
        Assert.Equal("Menu", Host.ActiveScene);
    }

    protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }
    protected static int Coins { get { return GlobalData.share.GetUserMoney(MoneyType.Coin); } }

    protected static void Tap(string path)
    {
        var go = Host.Find(path);
        Assert.True(go != null, path + " not found");
        Assert.True(Host.Tap(go), path + " has nothing to tap");
        Host.Frame();
    }
}
