// The start: plays Unity's part for one scene. It builds the scene, runs frames at a fixed step, plays the
// command-line actions in order and follows scene loads, printing the trace: scene loads, sounds started,
// Debug.Log lines and URLs opened, then the active scene, the texts shown on active objects and the
// PlayerPrefs that changed.
//   dotnet run --project host -- [SCENE] [tap NAME | drag NAME NAME | swipe DIR | press NAME | key KEY | wait S]...
//   options: --seed N (Random seed, default 1), --time S (game seconds run after the last action, default 60;
//   a run stops early once a level's chain is back in the menu after the last action and the menu has opened
//   the next scene)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    static readonly string[] Actions = { "tap", "drag", "swipe", "press", "key", "wait" };

    public static int Main(string[] args)
    {
        int seed = 1;
        float time = 60;
        var words = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--time") time = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            else words.Add(args[i]);
        }
        string scene = words.Count > 0 && !Actions.Contains(words[0]) ? words[0] : "MainMenu";
        int first = scene == (words.Count > 0 ? words[0] : null) ? 1 : 0;

        var before = new Dictionary<string, string>(PlayerPrefs.Entries);
        try
        {
            var trace = Kit.Start(scene, seed, Console.WriteLine);
            EngineHost.Step();
            for (int i = first; i < words.Count;) i += Kit.Act(words.ToArray(), i);
            // Run on until the time is up, or until a level's chain has come back to the menu after the
            // last action and the menu has opened the next scene.
            int from = Math.Max(1, trace.Count);
            EngineHost.RunUntil(() =>
            {
                int menu = trace.FindIndex(from, l => l == "load MainMenu");
                return menu > 0 && trace.Skip(menu + 1).Any(l => l.StartsWith("load "));
            }, time);
        }
        catch (Exception e)
        {
            Console.WriteLine("error " + e.Message);
            return 1;
        }
        finally
        {
            Console.WriteLine("scene " + EngineHost.ActiveScene);
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
            {
                string text = c is UnityEngine.UI.Text t && t.enabled ? t.text : c is TextMesh m ? m.text : null;
                if (!string.IsNullOrEmpty(text)) Console.WriteLine("text " + (c.transform.parent != null ? c.transform.parent.name + "/" : "") + c.name + ": " + text.Replace("\n", "\\n"));
            }
            foreach (var p in PlayerPrefs.Entries)
                if (!before.TryGetValue(p.Key, out var old) || old != p.Value) Console.WriteLine("pref " + p.Key + "=" + p.Value);
        }
        return 0;
    }
}
