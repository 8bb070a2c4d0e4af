/*
 * Plays the volleyball match through VolleyballController.Instance. The helpers wait for the
 * Dolphins' return, shown by the tutorial hand, and for the ball to cross to the family's side and
 * back over the Dolphins' side. The tests cover an untapped match lost 0 : 5, tap and speed skill
 * returns, the pause panel holding the ball, the win text after a restart, the exit panel's locale
 * event after a reload, and F-key points.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets._Scripts.All;
using Assets._Scripts.Game;
using Assets._Scripts.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class VolleyballTests
{
    static VolleyballController Game => VolleyballController.Instance;
    static Transform Ball => Game.Interface.Ball.transform;

    /// <summary>Runs until the Dolphins have sent the serve back: the tutorial hand shows over the receiver.</summary>
    static void UntilReturned() => Assert.True(EngineHost.RunUntil(() => Game._tutor.gameObject.activeSelf, 10));

    /// <summary>Runs until the ball has come to the family's side and is next over the Dolphins' side.</summary>
    static void UntilOverDolphins()
    {
        // A negative x means the family's side; beyond 2 means the ball is back over the Dolphins.
        Assert.True(EngineHost.RunUntil(() => Ball.position.x < 0, 3));
        Assert.True(EngineHost.RunUntil(() => Ball.position.x > 2, 6));
    }

    [Fact]
    public void UntappedMatchGoesToTheDolphinsAtFiveThenPhotoAndMenu()
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        // With no taps, the Dolphins score every point and win within 40 s.
        Assert.True(EngineHost.RunUntil(() => Game.Score.IsWin(), 40));
        Assert.Equal("0 : 5", Game.Interface.UiScoreText.text);
        Assert.Equal("0 : 5", Game.Interface.WinPanel.Text.text);
        // The photo and the menu must follow within 5 s of the win.
        Play.Passed(trace, "Scene11ValleyBall", "Scene12", 5);
        // Each of the five lost points plays missball once.
        Assert.Equal(5, trace.Count(l => l == "sound missball"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TappedFamilyPlaysTheBallBackAndAnUntappedOneMissesForAPoint(bool tap)
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        UntilReturned();
        if (tap)
        {
            // The members are tapped in Family's order, and Papa is the last one tapped.
            foreach (var name in Scene11ValleyBallScene.Family) Kit.Tap(name);
            // Each tap moves the selection: only the last member tapped shows the select effect.
            Assert.Equal(new[] { "Papa" }, Game.Interface.PepasFamily.Where(m => m._effect.gameObject.activeSelf).Select(m => m.name));
        }
        UntilOverDolphins();
        // SecondPlayer is the Dolphins' score: a miss gives them 1 and a return gives them 0.
        Assert.Equal(tap ? 0 : 1, Game.Score.SecondPlayer);
        Assert.Equal(!tap, trace.Contains("sound missball"));
        // A hit plays one of the gip sounds.
        Assert.Equal(tap, trace.Any(l => l.StartsWith("sound gip")));
        // The first tap hides the tutorial hand for good.
        Assert.Equal(tap ? 1 : 0, PlayerPrefs.GetInt("firstHit"));
    }

    [Fact]
    public void SpeedSkillArmsTheWholeFamilyAndRechargesAfterTheSend()
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        UntilReturned();
        Kit.Press("SkillSpeed");
        UntilOverDolphins();
        Assert.DoesNotContain("sound missball", trace);
        // After the send, the skill button stays non-interactable while it recharges.
        Assert.False(GameObject.Find("SkillSpeed").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void PausePanelHoldsTheBallUntilResumed()
    {
        Play.Fresh("Scene11ValleyBall");
        // After 5.5 s the ball is in play, so the held position can be told apart from a moving
        // one.
        EngineHost.Run(5.5f);
        Kit.Tap("PauseButton");
        var held = Ball.position;
        EngineHost.Run(2);
        Assert.Equal(held, Ball.position);
        Assert.Equal("0 : 0", Game.Interface.PausePanel.ScoreText.text);
        Assert.Equal("play", Game.Interface.PausePanel.PlayRestartButton.sprite.name);
        var pauseCollider = GameObject.Find("PauseButton").GetComponent<BoxCollider2D>();
        // The pause button's collider is off while paused and comes back after resume.
        Assert.False(pauseCollider.enabled);

        Kit.Press("ButtonPlayRestart");
        EngineHost.Run(0.2f);
        Assert.NotEqual(held, Ball.position);
        Assert.Null(GameObject.Find("PauseContent"));
        Assert.True(pauseCollider.enabled);
    }

    [Fact]
    public void WinTextShowsAgainAfterARestartFromThePausePanel()
    {
        Play.Fresh("Scene11ValleyBall");
        // The scene's steps start the match, then leave for the menu at five; without them the match itself is played twice.
        EngineHost.Step();
        UnityEngine.Object.FindObjectOfType<SceneValleyController>().enabled = false;
        var text = Game.Interface.WinPanel.Text;
        Assert.True(EngineHost.RunUntil(() => Game.Score.IsWin(), 40));
        // 2.5 s after the win, the win text has been hidden again.
        EngineHost.Run(2.5f);
        Assert.False(text.enabled);
        Kit.Tap("PauseButton");
        Kit.Press("ButtonPlayRestart");
        // The restart clears the score at once.
        Assert.False(Game.Score.IsWin());
        Assert.True(EngineHost.RunUntil(() => Game.Score.IsWin(), 40));
        Assert.True(text.enabled);
        // The text must come back fully opaque, not left at the alpha it faded to.
        Assert.Equal(1f, text.color.a);
    }

    [Fact]
    public void ExitPanelFollowsALocaleChangeAfterTheSceneIsLoadedAgain()
    {
        Play.Fresh("Scene11ValleyBall");
        EngineHost.Run(1);
        SceneManager.LoadScene("Scene11ValleyBall");
        EngineHost.Run(1);
        // Nothing in the game switches the locale yet, so the test raises Localization's event itself.
        var change = (Action<Local>)typeof(Localization).GetField("OnLocalizationChange", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        // After two loads, exactly one handler is subscribed: the reloaded panel's, with none left
        // from the first load.
        Assert.Single(change.GetInvocationList());
        change(Local.FRA);
        Assert.Equal("Sortie?", UnityEngine.Object.FindObjectOfType<ExitPanel>().Text.text);
    }

    [Fact]
    public void FKeyPointsEndTheMatchAtFive()
    {
        var trace = Play.Fresh("Scene11ValleyBall");
        // Each F press adds a point to the family; five presses end the match and the menu loads
        // within 3 s.
        for (int i = 0; i < 5; i++) Kit.Key("F");
        Assert.Equal(5, Game.Score.FirstPlayer);
        Assert.True(EngineHost.RunUntil(() => trace.Contains("load MainMenu"), 3));
    }
}
