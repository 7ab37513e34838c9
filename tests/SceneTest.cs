/*
 * Builds each test's scene on wiped prefs while capturing console output, so tests can run command
 * lines, read the view and balances, and seed a save or a pause time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's prefs and clock are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTest
{
    protected Scene scene;
    protected StringWriter output = new StringWriter();

    public SceneTest()
    {
        // xUnit builds a new instance for each test, so every test starts from empty prefs.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        scene = new Scene();
    }

    protected string Run(params string[] lines)
    {
        // Only the output of these lines is returned.
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
            scene.Run(line);
        return output.ToString();
    }

    protected string View { get { return scene.View(); } }
    /// <summary>
    /// The 8 skips the length of "places: ".
    /// </summary>
    protected string Places { get { return View.Substring(View.IndexOf("places: ") + 8); } }
    protected static float Balance(int type) { return CurrencyController.GetBalance(type); }

    protected static void SaveGame(string planes, string boxes)
    {
        CPlayerPrefs.SetString("saved_list_planes", "{\"listPlanes\":[" + planes + "],\"listBoxes\":[" + boxes + "]}");
    }

    // As if the game had been paused that many seconds ago.
    protected static void PausedAgo(int seconds)
    {
        // The pause time is stored as a tick count in a string.
        CPlayerPrefs.SetString("offline_earning", DateTime.Now.AddSeconds(-seconds).Ticks.ToString());
    }
}
