using System;
using System.IO;
using UnityEngine;
using Xunit;

// Prefs, the console and the engine's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens the screen as a fresh install does: empty prefs and bike 0, through the example's
/// layout and frames, with what the stand-ins print kept in log.
/// </summary>
public abstract class ScreenTest
{
    protected readonly StringWriter log = new StringWriter();
    protected ScreenHost host;
    protected carSelectionScript screen => host.script;

    protected ScreenTest()
    {
        PlayerPrefs.DeleteAll();
        carSelectionScript.counter = 0;
        Console.SetOut(log);
        Reopen();
    }

    /// <summary>Opens the screen again, as a new scene load does, on the prefs saved so far.</summary>
    protected void Reopen()
    {
        host = new ScreenHost();
        host.Run("");
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines)
            host.Run(line);
    }

    protected GameObject Object(string name) => host.objects[name];
}
