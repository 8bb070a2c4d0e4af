using System.Linq;
using Telbevex.SpriteDeformerTools;
using UnityEngine;
using Xunit;

/// <summary>The components no level holds: the links manager, the sprite deformer sample with the camera
/// drag, the touch dispatcher and the voice-pack loader.</summary>
public class LinksAndPluginsTests
{
    [Fact]
    public void Links_NewestNonStaticShown_StaticIsTheFallback_AllHiddenDuringAnInterstitial()
    {
        var trace = Play.Fresh("Links");
        EngineHost.Run(3.5f);
        Assert.Equal(new[] { "log start: shown PromoLink", "log PromoLink disabled: shown StaticLink",
            "log interstitial shown: shown none", "log interstitial closed: shown StaticLink" },
            trace.Where(l => l.StartsWith("log ")));
    }

    [Fact]
    public void SpriteDeformer_CentrePointCirclesAndChangesColour_DragPansTheCamera()
    {
        Play.Fresh("SpriteDeformer");
        EngineHost.Run(1.2f);
        var mesh = Object.FindObjectOfType<SpriteDeformerStatic>();
        Vector3 centre = mesh.vertices[4];
        // A 2-unit sprite: the 0.3 radius in sprite units is 0.6 units, round the sprite's centre.
        Assert.Equal(0.6f, centre.magnitude, 2);
        Assert.True(centre.y > 0.5f);
        Assert.True(mesh.colors[4].r > 0.5f && mesh.colors[4].b < 0.5f);

        Kit.Drag("DragFrom", "DragTo");
        Assert.True(Vector3.Distance(new Vector3(3, -1, -10), Camera.main.transform.position) < 0.01f);
    }

    [Fact]
    public void Input_ListenerGetsDownAndUpWithWorldPoints_ExitColliderLoadsTheMenu()
    {
        var trace = Play.Fresh("Input");
        EngineHost.Step();
        Kit.TapAt(Camera.main.WorldToScreenPoint(new Vector3(-1.5f, 0.5f, 0)));
        Assert.Equal(new[] { "log Listener down (-1.50, 0.50)", "log Listener up (-1.50, 0.50)" },
            trace.Where(l => l.StartsWith("log Listener")));
        Kit.Tap("Exit");
        Assert.Equal("MainMenu", EngineHost.ActiveScene);
    }

    [Fact]
    public void VoicePack_LoaderSwapsInThePackClipsAndRemovesItself()
    {
        Play.Fresh("VoicePack");
        EngineHost.Run(1);
        Assert.Null(GameObject.Find("AssetBundleLoader"));
        Assert.Equal(VoicePackScene.PackClips, SoundEffectsController.list_sound_effects.Select(c => c.name).ToArray());
        // The list is static and outlives the engine reset: later tests start from the built-in voices.
        SoundEffectsController.list_sound_effects.Clear();
    }
}
