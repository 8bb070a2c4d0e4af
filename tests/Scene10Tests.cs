/*
 * Plays the diving scene: each test runs the first turn through the tutorial pause into
 * Hippo_mama's dive. The first test swipes along the shown arrow and follows the score, the
 * podium, the menu photo and the next level. The second plays with no input to reach a tie. The
 * third checks which vertical drags count as up or down tricks. TopStep waits for the podium sound
 * and then finds who stands on the top step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Scene10Tests
{
    /// <summary>
    /// Drags start from this screen point.
    /// </summary>
    static readonly Vector3 Centre = new Vector3(640, 360, 0);

    /// <summary>Runs the first turn (Hippo_mama's) through the tutorial pause into the dive.</summary>
    static GameObject ToFirstDive()
    {
        // The ?. turns a missing button into "not ready", because null == true is false, so the
        // wait simply continues.
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("ButtonPauseTutorial")?.GetComponent<UnityEngine.UI.Button>().interactable == true, 60));
        Kit.Press("ButtonPauseTutorial");
        var mama = GameObject.Find("Hippo_mama");
        Assert.True(EngineHost.RunUntil(() => mama.transform.position.y > 100, 30));
        return mama;
    }

    /// <summary>Runs to the podium and returns who stands on its top step.</summary>
    static string TopStep(List<string> trace)
    {
        // The podium is reached on the hp-72 sound; 200 s covers every player's turn.
        Assert.True(EngineHost.RunUntil(() => trace.Contains("sound hp-72"), 200));
        var top = GameObject.Find("PedistalPos_1").transform.position;
        // The top step holder is the PlayerController within 0.01 units of PedistalPos_1, compared
        // in 2D so that z is ignored.
        return Object.FindObjectsOfType<PlayerController>().First(p => Vector2.Distance(p.transform.position, top) < 0.01f).name;
    }

    [Fact]
    public void SwipeOnTheArrowScoresAndTheWinnerTopsThePodiumBeforeTheMenuPhoto()
    {
        var trace = Play.Fresh("Scene10", 1, Play.PassedTo8.Append(("Scene9", 1)).ToArray());
        ToFirstDive();
        var arrow = GameObject.Find("TaskRaw").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // The arrow's direction is read from its Animator state name; for example, "up" becomes
        // "TaskRawUp".
        string direction = new[] { "up", "down", "left", "right" }.First(d => arrow.IsName("TaskRaw" + char.ToUpper(d[0]) + d.Substring(1)));
        Kit.Swipe(direction);

        Assert.Equal("Hippo_mama", TopStep(trace));
        Assert.True(int.Parse(GameObject.Find("TextPoints_1").GetComponent<TextMesh>().text) >= 10);
        // This scene's result is stored under Scene9_passed, and passing it opens
        // Scene11ValleyBall.
        Play.Passed(trace, "Scene9", "Scene11ValleyBall", 30);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene11ValleyBall", 10));
        Assert.Contains("sound hp-75", trace);
    }

    [Fact]
    public void OnATiePepaIsBothOnTheTopStepAndTheAnnouncedWinner()
    {
        var trace = Play.Fresh("Scene10");
        ToFirstDive();
        // With no input, every score ties, and the tie goes to Pepa.
        Assert.Equal("Pepa", TopStep(trace));
        Assert.True(EngineHost.RunUntil(() => trace.Contains("sound hp-77"), 10));
    }

    [Fact]
    public void StraightAndNearlyVerticalDragsGiveUpAndDownTricks()
    {
        var trace = Play.Fresh("Scene10");
        ToFirstDive();
        Kit.DragScreen(Centre, Centre + new Vector3(0, 200, 0), 5);
        Kit.DragScreen(Centre, Centre + new Vector3(0, -200, 0), 5);
        // A 2-pixel sideways drift over a 200-pixel drag still counts as vertical, so these two
        // drags give Down and then Up like the straight ones.
        Kit.DragScreen(Centre, Centre + new Vector3(-2, -200, 0), 5);
        Kit.DragScreen(Centre, Centre + new Vector3(-2, 200, 0), 5);
        var tricks = trace.Where(l => l.StartsWith("log Kulbit_")).ToList();
        Assert.Equal(new[] { "log Kulbit_Up", "log Kulbit_Down", "log Kulbit_Down", "log Kulbit_Up" }, tricks);
    }
}
