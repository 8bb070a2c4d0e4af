/*
 * Checks the voice line queue, the language choice and the menu sounds against the "sound" and
 * "log" lines of the trace. Menu clears the static clip list before a fresh menu start, so the
 * clips load as on a new start of the game. Voice keeps only the non-music sound lines after a
 * given trace position.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Voice lines, the play queue, the language choice and the menu's sounds and music.</summary>
public class SoundTests
{
    /// <summary>A fresh run in the menu, its clips loaded from scratch as on a new start of the game.</summary>
    static System.Collections.Generic.List<string> Menu(params (string key, int value)[] prefs)
    {
        // The clip list is static and survives the engine reset, so it is cleared first to force
        // the load that the language tests look for in the log.
        SoundEffectsController.ClearSoundList();
        var trace = Play.Fresh("MainMenu", 1, prefs);
        EngineHost.Step();
        return trace;
    }

    static string[] Voice(System.Collections.Generic.List<string> trace, int from) =>
        trace.Skip(from).Where(l => l.StartsWith("sound") && !l.StartsWith("sound music")).ToArray();

    [Fact]
    public void QueuedLinePlaysAfterTheOneBeforeAndLaterDelayedPlaysAreHeard()
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        EngineHost.Step();
        SoundEffectsController.StopAll();
        int from = trace.Count;
        // The first delayed play sounds at once; the second waits in the queue until the first
        // ends.
        SoundEffectsController.Play_By_Name_Delayed("missball");
        SoundEffectsController.Play_By_Name_Delayed("again");
        EngineHost.Step();
        Assert.Equal(new[] { "sound missball" }, Voice(trace, from));
        EngineHost.Run(1.5f);
        // After 1.5 s the queued line has played and the queue is empty.
        Assert.Equal(new[] { "sound missball", "sound again" }, Voice(trace, from));
        Assert.Empty(SoundEffectsController.list_PlayQueue);
        SoundEffectsController.Play_By_Name_Delayed("count");
        // With nothing playing, a delayed play sounds straight away; no frame is stepped before
        // the check.
        Assert.Equal("sound count", Voice(trace, from).Last());
    }

    [Fact]
    public void LinesQueuedInASceneLeftMidLineDoNotHoldUpTheNextScene()
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        EngineHost.Step();
        SoundEffectsController.Play_By_Name_Delayed("missball");
        SoundEffectsController.Play_By_Name_Delayed("again");
        // Leaving mid-line for Scene6 must not let the leftover queue block that scene's own
        // lines: it must reach Scene7 within 20 s with hp-35 heard.
        EngineHost.LoadScene("Scene6");
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene7", 20));
        Assert.True(Play.Heard(trace, "hp-35"));
    }

    [Fact]
    public void MachineLanguageUntilChosenThenTheChoiceReplacesTheClipsAndOutlivesTheRun()
    {
        // The culture is restored in finally so that later tests do not run under ru-RU or en-US.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            // With no language stored, the machine's culture picks the clip folder.
            Assert.Contains("log LoadFromResources(string lg)  Russian", Menu());
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Contains("log LoadFromResources(string lg)  English", Menu());

            Kit.Press("ButtonRussian");
            var clips = SoundEffectsController.list_sound_effects;
            // After the choice, the list holds exactly the Russian clips plus the common ones.
            Assert.Equal(Resources.LoadAll<AudioClip>("Sounds/Russian").Length + Resources.LoadAll<AudioClip>("Sounds/CommonSounds").Length, clips.Count);
            Assert.Contains(Resources.Load<AudioClip>("Sounds/Russian/hp-3"), clips);
            Assert.Contains(Resources.Load<AudioClip>("Sounds/CommonSounds/menu2"), clips);
            // Assert.False on a GameObject relies on Unity's bool conversion, so the check passes
            // when the scroll bar is gone.
            Assert.False(GameObject.Find("LanguageScrollBar"));

            // This start again keeps PlayerPrefs, so the stored Russian choice wins over the en-US
            // culture.
            SoundEffectsController.ClearSoundList();
            var trace = Kit.Start("MainMenu");
            EngineHost.Step();
            Assert.Contains("log LoadFromResources(string lg)  Russian", trace);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void MenuPlaysItsClickAndAMelody()
    {
        // The melody counter is static, so it is reset before the run.
        C_MelodyController.count = 0;
        var trace = Play.Fresh("Scene11ValleyBall");
        EngineHost.Run(1);
        Assert.Contains("sound menu2", trace);
        StaticParams.isMusic = true;
        C_MelodyController.Instance.f_PlayNewRandomMelody();
        // The new melody must be the last trace line, matching music1 or music2.
        Assert.Matches("sound music[12]", trace.Last());
    }
}
