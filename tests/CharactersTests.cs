/*
 * Checks PlayerController, StaticParams and Helpers in Scene6. One test lets the scene's own
 * script run unaided through to Scene7. The others use QuietScene6, which deactivates the object
 * named Scene6 and then call Talk, TalkDelayed, Walk and the static helpers by hand. They read
 * animator bools, transforms, PlayerPrefs and the trace.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The characters and shared helpers (PlayerController, StaticParams, Helpers) through Scene6.</summary>
public class CharactersTests
{
    static PlayerController Pc(string name) => GameObject.Find(name).GetComponent<PlayerController>();

    /// <summary>Scene6 with its own script off, to drive the characters by hand.</summary>
    static System.Collections.Generic.List<string> QuietScene6()
    {
        var trace = Play.Fresh("Scene6");
        // Deactivating this object stops the scene's script from moving the characters, and the
        // following Step lets that take effect.
        GameObject.Find("Scene6").SetActive(false);
        EngineHost.Step();
        return trace;
    }

    [Fact]
    public void Scene6_FamilyRunsToItsPoints_PepaSpeaks_FireworksThenScene7()
    {
        var trace = Play.Fresh("Scene6");
        string[] names = { "Hippo_papa", "Hippo_mama", "George", "Pepa" }, points = { "Way_PApa", "Way_Mama", "Way_George", "Way_Pepa" };
        var ends = points.Select(p => GameObject.Find(p).transform.position).ToArray();
        var at = new Vector3[4];
        // The handler records the four positions at the moment Pepa's line is logged. The check
        // below then requires each character to be within 1e-4 of its point, so all must have
        // arrived before she speaks.
        EngineHost.OnTrace += l => { if (l == "sound hp-35") at = names.Select(n => GameObject.Find(n).transform.position).ToArray(); };
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("Fireworks(Clone)") != null, 20));
        Assert.All(ends.Zip(at), p => Assert.True(Vector3.Distance(p.First, p.Second) < 1e-4f));
        // A negative x scale means the sprite is mirrored to face left.
        Assert.True(Pc("Pepa").transform.localScale.x < 0);   // turned round after the run to the right
        EngineHost.Run(0.6f);
        Assert.True(Pc("Pepa").animPlayer.GetBool("joy"));
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene7", 5));
        Play.NoException(trace);
    }

    [Fact]
    public void TalkAndTalkDelayed_StartOnce_TrueWhilePlaying_FalseWhenEndedOrStopped_ThenStartAgain()
    {
        var trace = QuietScene6();
        var pepa = Pc("Pepa");
        int Said() => trace.Count(l => l == "sound hp-35");

        Assert.True(pepa.TalkDelayed("hp-35", true));
        Assert.True(pepa.animPlayer.GetBool("IdleTalking"));
        int polls = 0;
        // TalkDelayed with true keeps returning true while the clip plays, without restarting it.
        // The poll count times the frame step must exceed one unit: with a step of 0.02, that
        // means more than 50 polls.
        while (pepa.TalkDelayed("hp-35", true)) { EngineHost.Step(); polls++; }
        Assert.Equal(1, Said());
        Assert.True(polls * EngineHost.FrameStep > 1f);           // the clip's length, not one frame
        // One more frame after the clip has ended clears IdleTalking.
        EngineHost.Step();
        Assert.False(pepa.animPlayer.GetBool("IdleTalking"));

        Assert.True(pepa.Talk("hp-35", true));                  // a later call starts it again
        EngineHost.Step();
        Assert.True(pepa.Talk("hp-35", true));
        // After StopAll, Talk reports false. The second Talk call during playback did not start
        // the line again, so only two have been heard.
        SoundEffectsController.StopAll();
        Assert.False(pepa.Talk("hp-35", true));                 // stopped
        Assert.Equal(2, Said());

        pepa.TalkDelayed("hp-35");                              // said once and not polled...
        EngineHost.Run(0.5f);
        Assert.True(pepa.TalkDelayed("hp-35"));                 // ...a call while it plays does not restart it
        Assert.Equal(3, Said());
        // Two more units let the line end, so the next call counts as a fresh line.
        EngineHost.Run(2);
        Assert.True(pepa.TalkDelayed("hp-35"));                 // ...once it has ended the next call is a new line
        Assert.Equal(4, Said());
        Assert.False(pepa.TalkDelayed("no-such-line", true));   // no such clip
    }

    [Fact]
    public void Walk_WithQueue_IsCheckedFromTheCallToTheLastPoint_AndWalkStopTurns()
    {
        QuietScene6();
        var mama = Pc("Hippo_mama");
        mama.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        // The queued point extends the walk, so WalkCheck stays true as the character passes x 3.4
        // on the way to the first point.
        mama.Walk("Way_Pepa");
        mama.WalkAddQueue("Way_George");
        Assert.True(mama.WalkCheck());
        Assert.True(mama.animPlayer.GetBool("SpecRun"));
        Assert.True(EngineHost.RunUntil(() => mama.transform.position.x > 3.4f, 10));
        Assert.True(mama.WalkCheck());
        EngineHost.Run(0.2f);
        Assert.True(mama.transform.localScale.x < 0);           // back to the left for the queued point
        Assert.True(EngineHost.RunUntil(() => !mama.WalkCheck(), 5));
        // The final position must equal the point exactly, not just be near it.
        Assert.Equal(GameObject.Find("Way_George").transform.position, mama.transform.position);
        Assert.False(mama.animPlayer.GetBool("SpecRun"));
        mama.WalkStop(WalkDirection.inverse);
        Assert.True(mama.transform.localScale.x > 0);

        // After one unit of Walk(1f), the walk has ended with x at 3 to three decimal places.
        mama.Walk(1f);
        EngineHost.Run(1f);
        Assert.False(mama.WalkCheck());
        Assert.Equal(3f, mama.transform.position.x, 3);
    }

    [Fact]
    public void StaticHelpers_PhotoMarksTheLevels_FindSeesInactiveObjects_RandomMasCoversAll()
    {
        var trace = QuietScene6();
        var way = GameObject.Find("Way_Pepa");
        // GameObject.Find skips inactive objects, while Helpers.Find still returns this one. The
        // next checks show it matches the whole name only, whereas FindAll matches the "Way_"
        // prefix of all four points.
        way.SetActive(false);
        Assert.Null(GameObject.Find("Way_Pepa"));
        Assert.Same(way, Helpers.Find("Way_Pepa"));
        Assert.Same(way.transform, Helpers.Find("Way_Pepa", typeof(Transform)));
        Assert.Null(Helpers.Find("Way_Pep"));
        Assert.Equal(4, Helpers.FindAll("Way_").Length);

        // With an argument of 7, the result holds each of 0 to 7 exactly once, which is eight
        // values.
        Assert.Equal(Enumerable.Range(0, 8), StaticParams.GenerateRandomMas(7).OrderBy(i => i));

        // The flags and PlayerPrefs are read right after StartCoroutine, so Photo sets them before
        // its first pause. MainMenu then loads within three units and logs the photo scene's name.
        Pc("Pepa").StartCoroutine(StaticParams.Photo("Scene6", "Scene8"));
        Assert.True(MainMenuController.sIsReturnPhotoNeed);
        Assert.Equal("Scene6", MainMenuController.sScenePhotoName);
        Assert.Equal(1, PlayerPrefs.GetInt("Scene6_passed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene8"));
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "MainMenu", 3));
        EngineHost.Run(2.5f);
        Assert.Contains("log sScenePhotoName Scene6", trace);
    }
}
