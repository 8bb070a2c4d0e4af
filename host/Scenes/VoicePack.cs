using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The voice-pack loader, which no level holds: the sound controller with the built-in voices, and
/// an AssetBundleLoader whose "download" is read from the folder in ASSETBUNDLE_DIR. Unless that is set,
/// the builder writes the pack there first (in a temp folder), as a server would hold it.</summary>
public static class VoicePackScene
{
    public static readonly string[] PackClips = { "hp-1", "hp-2", "hp-3" };

    [Scene("VoicePack")]
    public static void Build()
    {
        if (Environment.GetEnvironmentVariable("ASSETBUNDLE_DIR") == null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "voicepack-bundles");
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, Application.systemLanguage + "_android.unity3d"),
                PackClips.Select(n => n + " 2"));
            Environment.SetEnvironmentVariable("ASSETBUNDLE_DIR", dir);
        }
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        Kit.Obj("AssetBundleLoader").AddComponent<AssetBundleLoader>();
        Kit.Obj("VoiceReport").AddComponent<VoicePackReport>();
    }
}

/// <summary>host-only: prints the voice clip list at the start and once the loader has removed itself.</summary>
public class VoicePackReport : MonoBehaviour
{
    void Start() { Debug.Log("voice clips at start: " + SoundEffectsController.list_sound_effects.Count); }

    void Update()
    {
        if (GameObject.Find("AssetBundleLoader") != null) return;
        Print("loader gone, voice clips");
        enabled = false;
    }

    static void Print(string what)
    {
        Debug.Log(what + ": " + string.Join(", ", SoundEffectsController.list_sound_effects.Select(c => c.name)));
    }
}
