/*
 * Drives the storybook menu and the in-game buttons through their main flows: a first start with
 * only Scene1 open, the age buttons storing the control pref and opening the map, a finished
 * level's photo flying onto its spot, the finale after Scene12, and the sound, menu and exit
 * buttons inside a level. Each test starts with Play.Fresh, which clears PlayerPrefs and sets the
 * given int prefs. It then advances time through EngineHost and checks the prefs, which photos are
 * tappable, the photo spot colours, the active scene and the trace.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The storybook menu (MainMenuController, MenuWay, OnAnimatorEvents) and the in-game buttons.</summary>
public class MainMenuTests
{
    /// <summary>
    /// A photo counts as open when its BoxCollider2D is enabled; Find's result is used without a
    /// null check, so a photo object that is not found fails the test with an exception rather than
    /// reading as shut.
    /// </summary>
    static bool Tappable(string photo) => GameObject.Find(photo).GetComponent<BoxCollider2D>().enabled;

    [Fact]
    public void MainMenu_BuildsAndRunsItsFirstFrames_WithOnlyScene1Open()
    {
        var trace = Play.Fresh("MainMenu");
        EngineHost.Run(1);
        // No prefs were passed, so the stored 1 comes from the menu itself opening the first level
        // on a fresh start.
        Assert.Equal(1, PlayerPrefs.GetInt("Scene1"));
        Assert.True(Tappable("Scene_1") && !Tappable("Scene_2"));
        // An alpha of 50 out of 255 on a photo spot marks a level not yet passed; a passed level's
        // spot is checked for 255 further down.
        Assert.Equal(new Color32(255, 255, 255, 50), (Color32)GameObject.Find("Scene1_photoPos").GetComponent<SpriteRenderer>().color);
        Play.NoException(trace);
    }

    [Fact]
    public void AgeFivePlus_StoresHardControl_OpensTheMap_AndTheNextSceneOpensTwoSecondsAfterItsPathIsShown()
    {
        // Scene1 is passed and Scene2 is open, so the map has one path to draw and one new level
        // to start.
        var trace = Play.Fresh("MainMenu", 1, ("Scene1_passed", 1), ("Scene2", 1));
        EngineHost.Run(2);   // the book waits on its cover for a late press
        Kit.Press("ButtonAge5");
        Assert.Equal(0, PlayerPrefs.GetInt("controlIsHard"));
        // The third child of WayScene2 is taken as the path's last step, and it is waited on until
        // it becomes active, which means the path to Scene2 has been drawn within 5 s.
        var lastStep = Helpers.Find("WayScene2").transform.GetChild(2).gameObject;
        Assert.True(EngineHost.RunUntil(() => lastStep.activeSelf, 5));
        // Only passed or open levels are tappable: Scene1 is passed, Scene2 is open and Scene3 has
        // no pref.
        Assert.True(Tappable("Scene_1") && Tappable("Scene_2") && !Tappable("Scene_3"));
        // Time is taken once the path is fully shown, so the later check measures only the delay
        // before Scene2 loads.
        float shown = Time.time;
        EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene2", 10);
        Assert.Equal("Scene2", EngineHost.ActiveScene);
        Assert.InRange(Time.time - shown, 2f, 3.5f);   // the paths took their time before the 2 s began
    }

    [Fact]
    public void AgeTwoPlus_StoresEasyControl_ThePageTurnHidesTheFamily_AndTappingAnOpenPhotoLoadsItsScene()
    {
        Play.Fresh("MainMenu", 1, ("Scene5", 1));
        EngineHost.Step();
        Kit.Press("ButtonAge2");
        // ButtonAge2 stores 1 in controlIsHard, while the five-plus button stores 0.
        Assert.Equal(1, PlayerPrefs.GetInt("controlIsHard"));
        EngineHost.Run(1.5f);
        Kit.Tap("Scene_5");   // Pepa stood over this photo until the page turned
        Assert.Equal("Scene5", EngineHost.ActiveScene);
    }

    [Fact]
    public void ALevelsPhoto_FliesOntoTheMap_AndTheNextLevelOpens()
    {
        Play.Fresh("MainMenu");
        EngineHost.Step();
        // Starts the photo sequence for Scene1, with Scene2 as the next level, directly as a
        // coroutine on the menu controller without playing the level.
        MainMenuController.Instance.StartCoroutine(StaticParams.Photo("Scene1", "Scene2"));
        // The photo appears as an object named after the level with the suffix _isPhoto, and it
        // must exist within 3 s.
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("Scene1_isPhoto") != null, 3));
        var photo = GameObject.Find("Scene1_isPhoto").transform;
        EngineHost.Run(4);
        // After 4 s of flight the photo must rest within 0.05 units of Scene1_photoPos.
        Assert.True(Vector3.Distance(photo.position, GameObject.Find("Scene1_photoPos").transform.position) < 0.05f);
        Assert.Equal(1, PlayerPrefs.GetInt("Scene1_passed"));
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene2", 10));
    }

    [Fact]
    public void AfterTheMatch_Level11ShowsPassed_ItsPhotoLandsOnItsOwnSpot_AndScene12OpensOnce()
    {
        // With levels up to 9 passed and Scene11ValleyBall open, the match is played with no taps
        // until it ends, which is why the wait for its photo allows 60 s.
        var trace = Play.Fresh("Scene11ValleyBall", 1, Play.PassedTo8.Concat(new[] { ("Scene9_passed", 1), ("Scene11ValleyBall", 1) }).ToArray());
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("Scene11ValleyBall_isPhoto") != null, 60));
        var photo = GameObject.Find("Scene11ValleyBall_isPhoto").transform;
        // The spot is looked up as a child of the level's own page entry, so the check fails if
        // the photo lands on another level's spot of the same name.
        var spot = Helpers.Find("Scene_11ValleyBall").transform.Find("Scene11ValleyBall_photoPos");
        EngineHost.Run(4);
        Assert.True(Vector3.Distance(photo.position, spot.position) < 0.05f);
        // Full alpha of 255 marks the level as passed, where an unpassed level's spot has an alpha
        // of 50.
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)spot.GetComponent<SpriteRenderer>().color);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene12", 10));
        EngineHost.Run(1);
        // After the first load of MainMenu, every load other than the menu is collected, and it
        // must be exactly one load of Scene12, which means the next level opens only once.
        Assert.Equal(new[] { "load Scene12" }, trace.SkipWhile(l => l != "load MainMenu").Where(l => l.StartsWith("load ") && l != "load MainMenu"));
        Play.NoException(trace);
    }

    [Fact]
    public void AfterScene12sPhoto_TheFinaleKeepsThePhotosShut_TakesTheFamilyPhoto_AndEndsOnTheCover()
    {
        // These statics are set before the scene starts because Play.Fresh clears only
        // PlayerPrefs, so the menu starts as if it were coming back from Scene12 with a photo to
        // place.
        MainMenuController.sScenePhotoName = "Scene12";
        MainMenuController.sIsReturnPhotoNeed = true;
        var trace = Play.Fresh("MainMenu", 1, ("Scene1_passed", 1), ("Scene12", 1), ("GameFullyCompleted", 1));
        EngineHost.Run(3);
        // In the finale even the passed Scene1's photo stays shut.
        Assert.False(Tappable("Scene_1"));
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("SplashPhoto") != null, 15));
        // George's Animator is switched off while the family photo is shown.
        Assert.False(GameObject.Find("George").GetComponent<Animator>().enabled);
        EngineHost.Run(3);
        // The ending is checked by the language panel being back, the page side being gone and the
        // age button being interactable again.
        Assert.NotNull(GameObject.Find("LangPanel"));
        Assert.Null(GameObject.Find("PageSideLeft"));
        Assert.True(Helpers.Find("ButtonAge2").GetComponent<Button>().interactable);
        Assert.Equal("MainMenu", EngineHost.ActiveScene);
        Play.NoException(trace);
    }

    [Fact]
    public void InGameButtons_SoundTogglesAndKeepsMusic_MenuOpensAndCloses_ExitFadesToTheMenu()
    {
        Play.Fresh("Scene6");
        EngineHost.Step();
        Kit.Press("ButtonSound");
        // The pref and the static flag hold opposite values: isMusic is stored as 1 when the sound
        // is off, while StaticParams.isMusic becomes false.
        Assert.Equal(1, PlayerPrefs.GetInt("isMusic"));
        Assert.False(StaticParams.isMusic);
        Assert.True(GameObject.Find("SoundOff").GetComponent<Image>().enabled);
        Kit.Press("ButtonSound");
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic"));
        Assert.True(StaticParams.isMusic);
        var menu = GameObject.Find("Menu").GetComponent<Animator>();
        Kit.Press("ButtonMenu");
        // Each press of the menu button flips the Animator between the ButtonMenu and
        // ButtonMenu_exit states.
        Assert.True(menu.GetCurrentAnimatorStateInfo(0).IsName("ButtonMenu"));
        Kit.Press("ButtonMenu");
        Assert.True(menu.GetCurrentAnimatorStateInfo(0).IsName("ButtonMenu_exit"));
        Kit.Press("ButtonExit");
        // The exit fades first, so the load of MainMenu is waited for for up to 3 s rather than
        // being checked at once.
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "MainMenu", 3));
    }
}
