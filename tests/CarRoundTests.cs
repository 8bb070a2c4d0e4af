/*
 * Drives the car round through the test host. Play.Fresh loads the scene with a seed and returns
 * the trace of logged sounds, loads and messages. EngineHost runs frames, either for a set time or
 * until a condition holds within a limit. Most tests go through Quiet, which switches off c_game
 * so no random event starts, and then start missions by calling the road's f_check methods
 * themselves. Quiet refills the shared trace field, while the first test keeps its own local
 * trace.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The car round: a round to the result panel, then the wheel, the mission cars and the rain.</summary>
public class CarRoundTests
{
    /// <summary>
    /// The lookup runs on every access, so after Quiet reloads the scene it returns the new scene's
    /// component.
    /// </summary>
    static c_Second Road => GameObject.Find("Road").GetComponent<c_Second>();
    static c_MainScr Main => c_MainScr.instance;
    /// <summary>
    /// This is only valid after Quiet (or CarsOneAndTwo) has run in the same test.
    /// </summary>
    static List<string> trace;

    /// <summary>A round without c_game's random events: the test starts each mission itself.</summary>
    static c_Second Quiet(int seed = 1)
    {
        trace = Play.Fresh("CarRound", seed);
        // c_game is disabled before the frame step that follows, so the round runs with it off.
        GameObject.Find("Game").GetComponent<c_game>().enabled = false;
        EngineHost.Step();
        return Road;
    }

    [Fact]
    public void RoundRunsToTheResultPanelAndStops()
    {
        // Seed 11: car 1 passes, then car 2 comes into the player's lane and honks until the player leaves.
        var trace = Play.Fresh("CarRound", 11);
        // This waits until mission 2 is on and car 2 shares the player's lane; the ten further
        // units then give its honk, logged as "sound tick", time to appear.
        Assert.True(EngineHost.RunUntil(() => Road.miss2 && Road.pos_Mission_car2 == Road.pos_Blue_car, 30));
        EngineHost.Run(10);
        Assert.Contains("sound tick", trace);
        // Steering left takes the player out of car 2's lane, and the next wait requires that to
        // complete mission 2.
        Kit.Press("ButtonLeftSideRul");
        Assert.True(EngineHost.RunUntil(() => Main.missComplet2, 10));

        Kit.Tap("MenuSign");
        Assert.True(Main.GameFinish);
        Assert.True(GameObject.Find("Result").activeSelf);
        Assert.Contains("car 2: done", GameObject.Find("TextResult").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("log ad: interstitial requested, none shown", trace);
        Assert.Equal(c_Second.me_positionPlayer.center, Road.pos_Blue_car);
        // Counting the trace here lets the next check look only at the 30 units after the round
        // ended, when no sound line may appear.
        int after = trace.Count;
        EngineHost.Run(30);
        Assert.DoesNotContain(trace.Skip(after), l => l.StartsWith("sound"));
    }

    [Fact]
    public void WheelWaitsForTheLaneChangeAndTheMenuTapEndsTheRound()
    {
        var road = Quiet();
        Kit.Press("ButtonLeftSideRul");
        EngineHost.Run(0.3f);
        // The right press comes 0.3 after the left one, while that move is still under way; the
        // lane the car ends in shows how the wheel handles it.
        Kit.Press("ButtonRightSideRul");
        EngineHost.Run(5);
        Assert.Equal(c_Second.me_positionPlayer.top, road.pos_Blue_car);
        Kit.Tap("MenuSign");
        Assert.True(GameObject.Find("Result").activeSelf);
    }

    /// <summary>Seed 2: car 1 takes the top lane, car 2 the player's lane (center).</summary>
    static c_Second CarsOneAndTwo()
    {
        var road = Quiet(2);
        // These calls start missions 1 and 2 directly; with seed 2, car 2 must end in the player's
        // lane.
        road.f_checkAwAy();
        road.f_checkAwAy2();
        Assert.True(EngineHost.RunUntil(() => road.miss2, 10));
        Assert.True(road.miss1);
        Assert.Equal(road.pos_Blue_car, road.pos_Mission_car2);
        return road;
    }

    [Fact]
    public void CarTwoStartsBesideCarOneWithItsOwnLines()
    {
        var road = CarsOneAndTwo();
        Assert.Contains("sound gazel5", trace);
        EngineHost.Run(9);
        // After nine more units, mission 2 has moved on to one of its own clips, never the one car
        // 1 is playing.
        Assert.Contains(road.aud_mis2.clip.name, new[] { "gazel9", "gazel2" });
        Assert.NotEqual(road.aud_mis2.clip, road.aud_mis1.clip);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CarTwoBlockedThreeTimesCompletesAndFreesItsLane(bool purple)
    {
        var road = CarsOneAndTwo();
        // The purple button and three blocks followed by steering away are two routes to the same
        // end: mission 2 over, completed, and all three lanes free.
        if (purple) Kit.Press("ButtonPurple");
        else
        {
            EngineHost.RunUntil(() => Main.chekWayMiss2 == 3, 20);
            Kit.Press("ButtonRightSideRul");
        }
        Assert.True(EngineHost.RunUntil(() => !road.miss2, 20));
        Assert.True(Main.missComplet2);
        Assert.False(road.b_street1Use || road.b_street2Use || road.b_street3Use);
    }

    [Fact]
    public void SmokeCarStartsBesideCarOneWithoutMovingIt()
    {
        var road = Quiet(2);
        road.f_checkAwAy();
        var carOne = road.ob_carToMission;
        // Car one is placed in slot 1 of ml_missionOneCars before mission 4 starts. The asserts
        // then require mission 4 to take a different car and leave car one off point 2 of
        // ml_wayForCarMIiss2.
        road.ml_missionOneCars[1] = carOne;
        road.f_checkAwAy4();
        Assert.True(EngineHost.RunUntil(() => road.miss4, 10));
        Assert.NotEqual(carOne, road.ob_carToMission2);
        Assert.NotEqual(road.ml_wayForCarMIiss2[2].position, carOne.transform.position);
        Assert.Contains("sound gazel4", trace);
    }

    [Fact]
    public void RainEndsWithTheRoofOpenAndKeepsItsResultWhenTheRoundEnds()
    {
        var road = Quiet();
        road.f_rainOn();
        EngineHost.Run(7);
        // Without the roof, seven units of rain leave chekWayMiss3 at 2. Ending the round must
        // keep that value and leave mission 3 incomplete.
        Assert.Equal(2, Main.chekWayMiss3);
        Kit.Tap("MenuSign");
        EngineHost.Run(10);
        Assert.False(Main.missComplet3);
        Assert.Equal(2, Main.chekWayMiss3);
        Assert.False(road.ob_rain.activeSelf);

        // A fresh Quiet reloads the scene, so the roof case starts from a clean round.
        road = Quiet();
        road.f_rainOn();
        Kit.Press("ButtonRoof");
        Assert.True(EngineHost.RunUntil(() => Main.missComplet3, 10));
        Assert.False(road.ob_rain.activeSelf);
    }
}
