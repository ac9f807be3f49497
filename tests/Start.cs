using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example host afresh in the menu, with prefs of its own.</summary>
public abstract class Start
{
    protected readonly string prefs = Path.GetTempFileName();

    protected Start()
    {
        Host.Start(prefs);
        SpawnerManager.WAVE = 1;
        GameGUI.walk = true;
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Host.Command);
    protected static bool Shows(string text) => GUI.list.Any(l => l.Contains(text));
    protected static int Logged(string text) => Engine.log.Count(l => l.Contains(text));
    protected static GameObject Enemy => GameObject.Find("enemy1(Clone)");
    protected static void EnterGame() => Do("click 600 350", "click 600 150");

    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) Do("frames 1");
        Assert.True(done());
    }
}
