using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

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
}
