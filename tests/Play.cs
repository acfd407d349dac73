/*
 * Opens a scene on a new save folder with a fixed random seed, then advances the engine a frame
 * per call after keys or clicks; engine state is static, so parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens a scene of the example as the host does, with a save folder of the test's own.
/// </summary>
static class Play
{
    public static void Open(int scene, string saveFolder = null)
    {
        // A test passes saveFolder to reopen on the folder it saved into.
        Settings.dataPath = saveFolder ?? Path.Combine(Path.GetTempPath(), "lane-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Engine.Start(scene);
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Rounded at 60 frames per second: 0.15 s is 9 frames, 2.4 s is 144.
    /// </summary>
    public static void Seconds(float seconds) => Frames((int)Math.Round(seconds * 60));

    public static void Keys(params KeyCode[] keys)
    {
        Engine.keys.UnionWith(keys);
        Engine.Frame();
    }

    public static void Click(string name, string value = null)
    {
        // Program.Click returns text starting with clicked on success, else its reason, which the
        // failing assert shows.
        Assert.StartsWith("clicked", Program.Click(name, value));
        Engine.Frame();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static int Count(string name) => Engine.Live().Count(g => g.name == name);
}
