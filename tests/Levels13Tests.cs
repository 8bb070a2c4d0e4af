using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 1 to 3: the coin game, the book jigsaw, the lift game, the cut-scene chain and DragGame.</summary>
public class Levels13Tests
{
    static void TapWorld(Vector3 world) => Kit.TapAt(Camera.main.WorldToScreenPoint(world));

    [Fact]
    public void Scene2_TappedCoinsPayThePrice_OneTooManyComesBack()
    {
        var trace = Play.Fresh("Scene2", 1, ("controlIsHard", 1));
        var game = Object.FindObjectOfType<Scene2>();
        var text = GameObject.Find("TextCurrentDeposit").GetComponent<TextMesh>();
        var spots = Scene2Scene.Coins.ToDictionary(c => c.value, c => GameObject.Find(c.name).transform.position);
        Assert.True(EngineHost.RunUntil(() => game.game, 10));
        int price = int.Parse(text.text.Split(" < ")[1]), left = price;

        // After the ten (if the price allows one), a second ten is too much and comes back; then the rest is paid.
        if (left > 10) { TapWorld(spots[10]); left -= 10; EngineHost.Run(0.5f); }
        var back = Physics2D.Raycast(spots[10], Vector2.zero).transform;
        TapWorld(spots[10]);
        Assert.True(Play.Heard(trace, "hp-4", "hp-5"));
        Assert.True(EngineHost.RunUntil(() => game.game && !back.GetComponent<DragGame_Child>().busyBack, 10));
        Assert.Equal(price - left + " < " + price, text.text);
        while (left > 0)
        {
            int coin = spots.Keys.Where(v => v <= left).Max();
            TapWorld(spots[coin]);
            left -= coin;
            EngineHost.Run(0.5f);
        }
        Assert.Equal("OK!", text.text);
        Play.Passed(trace, "Scene2", "Scene3");
        Assert.Contains("load Scene2_End", trace);
    }

    [Fact]
    public void Scene2_ACoinTappedByNameTwice_TheSecondTapTakesTheFreshCoinAtHome()
    {
        var trace = Play.Fresh("Scene2", 3, ("controlIsHard", 1));
        EngineHost.Run(4);
        foreach (var coin in new[] { "Coin5", "Coin2", "Coin1" }) Kit.Tap(coin);
        EngineHost.Run(1);
        Kit.Tap("Coin1");   // the price is 9: the paid Coin1 lies in the slot, a fresh one at home
        Assert.Equal("OK!", GameObject.Find("TextCurrentDeposit").GetComponent<TextMesh>().text);
        Play.Passed(trace, "Scene2", "Scene3");
    }

    /// <summary>Waits for the round, drags every piece onto its slot, waits for the round to end.</summary>
    static void PlayRound(Scene4 game)
    {
        Assert.True(EngineHost.RunUntil(() => game.game, 30));
        for (int i = 1; i <= 6; i++) Kit.Drag("Piece" + i, "Slot" + i);
        Assert.True(EngineHost.RunUntil(() => !game.game, 2));
    }

    [Fact]
    public void Scene4_TwoPuzzlesWithAWrongSlot_LeadToTheLift()
    {
        var trace = Play.Fresh("Scene4");
        var game = Object.FindObjectOfType<Scene4>();
        Assert.True(EngineHost.RunUntil(() => game.game, 30));
        Kit.Drag("Piece1", "Slot2");
        Assert.True(Play.Heard(trace, Play.NoLines));
        Assert.False(GameObject.Find("Piece1").GetComponent<DragGame_Child>().placed);
        EngineHost.Run(2);
        PlayRound(game);
        PlayRound(game);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene3Lift", 60));
        Assert.Contains("load Scene4_End", trace);
        Play.NoException(trace);
    }

    [Fact]
    public void DragGame_HoldsAndDropsOnlyAPickedPiece()
    {
        var trace = Play.Fresh("Scene4");
        var game = Object.FindObjectOfType<Scene4>();
        Assert.True(EngineHost.RunUntil(() => game.game, 30));
        // Tapping an empty slot drags nothing, so it is no wrong drop.
        Kit.Tap("Slot1");
        Assert.False(Play.Heard(trace, Play.NoLines));
        // A piece sliding home from a wrong slot cannot be picked, so dragging it to its slot places nothing.
        var piece = GameObject.Find("Piece1");
        Kit.Drag("Piece1", "Slot2");
        EngineHost.Run(0.1f);
        Kit.Drag("Piece1", "Slot1");
        Assert.False(piece.GetComponent<DragGame_Child>().placed);
    }

    [Fact]
    public void DragGame_HintsStopWhenTheRoundEnds()
    {
        var trace = Play.Fresh("Scene4");
        var game = Object.FindObjectOfType<Scene4>();
        PlayRound(game);
        int end = trace.Count;
        Assert.True(EngineHost.RunUntil(() => game.game, 30));
        Assert.DoesNotContain(trace.Skip(end), l => l.Contains("DragGame_OnHelper"));
    }

    [Fact]
    public void Scene3Lift_FiveRidesToTheAskedFloors_EndTheLevel()
    {
        var trace = Play.Fresh("Scene3Lift");
        Kit.Tap("Button4");
        Assert.True(Play.Heard(trace, Play.WrongLines));
        foreach (var ride in Scene3LiftScene.Rides)
        {
            Kit.Wait("DoorDecoration" + ride.floor, 60);
            Kit.Tap("Button" + ride.floor);
        }
        Play.Passed(trace, "Scene3", "Scene5");
    }

    [Fact]
    public void CutScenes_ReachTheirNextScene()
    {
        var trace = Play.Fresh("Scene1");
        foreach (var (from, to) in new[] { ("Scene1", "MainMenu"), ("Scene2_End", "MainMenu"), ("Scene3", "Scene4"), ("Scene4_End", "Scene3Lift") })
        {
            if (from != "Scene1") trace = Kit.Start(from);
            Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == to, 90), from + " did not reach " + to);
            Play.NoException(trace);
            if (from == "Scene1") Assert.Contains("load Scene1_End", trace);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Scene1_passed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene2_passed"));
    }
}
