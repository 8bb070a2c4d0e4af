using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts a scene for a test on a fresh engine with its own empty PlayerPrefs file.</summary>
static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt"));
    }

    /// <summary>Loads the scene after clearing the prefs and setting the given int prefs; returns the trace.</summary>
    public static List<string> Fresh(string scene, int seed = 1, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        return Kit.Start(scene, seed);
    }

    /// <summary>The map's levels 1 to 8 passed.</summary>
    public static readonly (string key, int value)[] PassedTo8 =
        { ("Scene1_passed", 1), ("Scene2_passed", 1), ("Scene3_passed", 1), ("Scene5_passed", 1), ("Scene6_passed", 1), ("Scene8_passed", 1) };

    /// <summary>Pepa's "no" to a wrong drop, and the family's lines for a wrong pick.</summary>
    public static readonly string[] NoLines = { "hp-16", "hp-17", "hp-18" },
        WrongLines = { "hp-38", "hp-39", "hp-40", "hp-48", "hp-49", "hp-50", "hp-51" };

    /// <summary>Whether the trace has a "sound" line of any of the clips.</summary>
    public static bool Heard(IEnumerable<string> trace, params string[] clips) => trace.Any(l => clips.Any(c => l == "sound " + c));

    /// <summary>No exception was caught by the frame loop.</summary>
    public static void NoException(List<string> trace) => Assert.DoesNotContain(trace, l => l.StartsWith("exception"));

    /// <summary>The level's chain ends in the menu (within the seconds given), the level passed and the next
    /// one open, with no exception.</summary>
    public static void Passed(List<string> trace, string level, string next, float within = 60)
    {
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "MainMenu", within));
        Assert.Equal(1, PlayerPrefs.GetInt(level + "_passed"));
        Assert.Equal(1, PlayerPrefs.GetInt(next));
        NoException(trace);
    }
}
