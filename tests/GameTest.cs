/*
 * Base class for every test class here: its constructor gives each test a fresh prefs folder,
 * zeroed purchase counts, a seeded random generator and a captured console, and Dispose puts the
 * console back, resets the engine and deletes the folder. The static helpers boot scenes and run
 * moves through Host and read state from Engine.SceneObjects. Tests therefore share one process
 * and its static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: cleared prefs in a folder of its own, a fixed random seed, the log captured.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// A new name for each test instance keeps one test's saved prefs and screenshots away from the
    /// next.
    /// </summary>
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // Set before Reload and DeleteAll, so that those calls work on this test's own folder.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
        Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        // Both counts go back to zero for each test; a test that needs one owned raises it before
        // booting.
        Unibiller.SetPurchaseCountForTest("RemoveAds", 0);
        Unibiller.SetPurchaseCountForTest("CoinDoubler", 0);
        UnityEngine.Random.InitState(7);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        // The folder may never have been created, hence the check before deleting.
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    protected string Log { get { return log.ToString(); } }
    protected static void Boot(string scene) { Host.Boot(scene); }
    protected static void Do(params string[] moves) { foreach (var m in moves) Host.Run(m); }
    protected static string Scene { get { return Engine.sceneName; } }
    protected static decimal Coins { get { return Unibiller.GetCurrencyBalance("Coin"); } }

    protected static GameObject Obj(string name)
    {
        return Engine.SceneObjects.FirstOrDefault(o => o.name == name);
    }
    protected static T Get<T>(string name = null) where T : Component
    {
        // Matches by name when one is given, otherwise takes the first object holding a T; First
        // throws when none has one, so a missing component fails the test at once.
        return Engine.SceneObjects.Where(o => name == null || o.name == name)
            .Select(o => o.GetComponent<T>()).First(c => c != null);
    }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// A button that is interactable but sits under an inactive object still counts as not
    /// tappable.
    /// </summary>
    protected static bool Tappable(string name) { var b = Get<Button>(name); return b.gameObject.activeInHierarchy && b.interactable; }

    /// <summary>From a first launch in the main menu to the named scene, by the player's own taps.</summary>
    protected static void FirstLaunchTo(string scene)
    {
        // One Play tap reaches the garage and a second the mode screen; any other scene name goes
        // on to the Hills race.
        Boot("MM");
        Do("click Play");
        if (scene == "garaj2") return;
        Do("click Play");
        if (scene == "GameMode") return;
        Do("click Hills");
    }

    /// <summary>Takes the traffic off the road, for the tests of driving alone.</summary>
    protected static void NoTraffic()
    {
        // Both the LaneCar objects and the AI2_ spawners are switched off, so only traffic a test
        // places itself remains.
        foreach (var o in Engine.SceneObjects.Where(o => o.name.StartsWith("LaneCar") || o.name.StartsWith("AI2_")).ToList())
            o.SetActive(false);
    }

    /// <summary>
    /// Zero or a negative n advances nothing.
    /// </summary>
    protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
}
