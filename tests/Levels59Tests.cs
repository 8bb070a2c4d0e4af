using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 5 to 9: the corridor doors and cart, the dressing game with its clothes rack, the
/// cafeteria tray, and the outfit carried from Scene7 to Scene9.</summary>
public class Levels59Tests
{
    static void Tap(Component c) => Kit.TapAt(Kit.ScreenOf(c.gameObject));

    // ---- Scene5 -------------------------------------------------------------------------------------------

    /// <summary>The placed doors in the order the family meets them (the others were moved far left).</summary>
    static Scene5_Door[] Corridor() =>
        Object.FindObjectsOfType<Scene5_Door>().Where(d => d.transform.position.x > 0).OrderBy(d => d.transform.position.x).ToArray();

    static void WalkTo(Scene5_Door door)
    {
        var pepa = GameObject.Find("Pepa").transform;
        Assert.True(EngineHost.RunUntil(() => pepa.position.x >= door.transform.position.x, 60));
        EngineHost.Run(0.2f);
    }

    [Fact]
    public void Scene5_EachDoorTappedAndItsThingPicked_EndsInThePhoto()
    {
        var trace = Play.Fresh("Scene5");
        EngineHost.Step();
        bool wrongDone = false;
        foreach (var door in Corridor())
        {
            WalkTo(door);
            Tap(door);
            Assert.Contains("log Clicked On Door " + door.thisDoorType, trace);
            if (door.thisDoorType == DoorType.hippo || door.thisDoorType == DoorType.reserved) continue;

            // Pig names the wanted thing; a wrong thing gets Pepa's "no", the right one flies to the door.
            int asked = trace.Count(l => l == "sound m-23");
            Assert.True(EngineHost.RunUntil(() => trace.Count(l => l == "sound m-23") > asked, 30));
            if (!wrongDone)
            {
                Kit.Tap(Scene5Scene.Things.First(t => t.name != door.myWantedThing.thingName).name);
                Assert.True(EngineHost.RunUntil(() => Play.Heard(trace, Play.NoLines), 10));
                wrongDone = true;
            }
            int picked = trace.Count(l => l == "log CORRECT CHOICE");
            Kit.Tap(door.myWantedThing.thingName);
            Assert.Equal(picked + 1, trace.Count(l => l == "log CORRECT CHOICE"));
        }
        Play.Passed(trace, "Scene5", "Scene6");
    }

    [Fact]
    public void Scene5_FiveThingsForFiveDoors_EachWantedOnce_AndOnlyTheDoorReachedAnswers()
    {
        var trace = Play.Fresh("Scene5");
        Object.FindObjectOfType<Scene5>().list_Scene5_PodnosParams.RemoveAt(5);
        EngineHost.Step();
        var doors = Corridor();
        Assert.Equal(5, doors.Select(d => d.myWantedThing).Where(t => t != null).Distinct().Count());
        WalkTo(doors[0]);
        Tap(doors[1]);
        Assert.DoesNotContain(trace, l => l.StartsWith("log Clicked On Door"));
        Tap(doors[0]);
        Assert.Contains("log Clicked On Door " + doors[0].thisDoorType, trace);
        Play.NoException(trace);
    }

    [Fact]
    public void Scene5_DoorTappedWhilePepaAsksForIt_ItsResidentIsHeardBeforePepa()
    {
        var trace = Play.Fresh("Scene5");
        EngineHost.Step();
        var door = Corridor()[0];
        Assert.Equal(DoorType.bober, door.thisDoorType);   // the seed's first door: the beaver splashes (m-2)
        WalkTo(door);
        Assert.True(EngineHost.RunUntil(() => Play.Heard(trace, "hp-24"), 10));
        int at = trace.Count;
        Tap(door);
        Assert.True(EngineHost.RunUntil(() => trace.Contains("log Message"), 20));
        Assert.InRange(trace.IndexOf("sound m-2", at), at, trace.IndexOf("sound hp-30", at));
    }

    [Fact]
    public void Scene5_FromTheCommandLine_TheSeedRepeatsTheCorridor_AndEachPlateIsNamedByItsRoom()
    {
        string[] Plates(int seed)
        {
            var output = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try { Program.Main(new[] { "Scene5", "--seed", seed.ToString(), "--time", "1" }); }
            finally { System.Console.SetOut(console); }
            return output.ToString().Split('\n').Where(l => l.StartsWith("text Room_")).ToArray();
        }
        Play.Fresh("Scene5");   // the runs below then save to the tests' own, emptied PlayerPrefs file
        var plates = Plates(4);
        Assert.Equal(6, plates.Count(l => l.Contains("/Number room: ")));
        Assert.Equal(plates, Plates(4));
        Assert.NotEqual(plates, Plates(5));
    }

    // ---- Scene7 and the outfit --------------------------------------------------------------------------

    /// <summary>Plays Scene7's four turns by tapping each one's two wanted clothes (first a wrong one, once);
    /// returns what each of the family wears.</summary>
    static Dictionary<string, string[]> Dress(List<string> trace)
    {
        var scene = Scene7.instance;
        var outfit = new Dictionary<string, string[]>();
        foreach (var member in Scene7Scene.Family)
        {
            var player = GameObject.Find(member.name).GetComponent<EntityPlayer>();
            Assert.True(EngineHost.RunUntil(() => scene.game && scene.currentActivePlayer.gameObject == player.gameObject, 60));
            var wanted = player.list_MyWantedEntities.ToArray();
            Assert.Equal(2, wanted.Length);
            // The rack moves on: each piece is tapped once it is in view.
            if (outfit.Count == 0)
            {
                Tap(Object.FindObjectsOfType<SmoothScroll>().Select(r => r.GetComponentInChildren<Entity>()).First(e => !wanted.Contains(e) && InView(e)));
                Assert.True(EngineHost.RunUntil(() => Play.Heard(trace, Play.WrongLines), 5));
            }
            foreach (var e in wanted)
                Assert.True(EngineHost.RunUntil(() =>
                {
                    if (InView(e)) Tap(e);
                    else Fling();
                    return !e.GetComponent<Collider2D>().enabled;
                }, 40));
            Assert.True(EngineHost.RunUntil(() => !scene.game, 5));
            Assert.All(wanted, e => Assert.Equal(player.transform, e.transform.parent));
            outfit[member.name] = wanted.Select(e => e.name).OrderBy(n => n).ToArray();
        }
        return outfit;
    }

    /// <summary>Drags the rack to the left (below its pieces), which brings the pieces on from the right.</summary>
    static void Fling()
    {
        var at = Camera.main.WorldToScreenPoint(new Vector3(0, -2.5f, 0));
        Kit.DragScreen(at, at - new Vector3(200, 0, 0), 30);
        EngineHost.Run(0.5f);
    }

    /// <summary>Well in view and on top of any other piece there.</summary>
    static bool InView(Entity e) => Mathf.Abs(e.transform.position.x) < 7 && Physics2D.Raycast(e.transform.position, Vector2.zero).transform == e.transform;

    static string[] Worn(string member) =>
        GameObject.Find(member).GetComponentsInChildren<Entity>().Select(e => e.name.Replace("(Clone)", "")).OrderBy(n => n).ToArray();

    [Fact]
    public void Scene7_EachOfTheFamilyGetsTheClothesThoughtOf_EndsInThePhoto_AndWearsThemInScene8AndScene9()
    {
        var trace = Play.Fresh("Scene7");
        var outfit = Dress(trace);
        Play.Passed(trace, "Scene6", "Scene8");
        Assert.True(Play.Heard(trace, "hp-54"));

        // Scene8: Papa pushes the cart, so his leg piece stays off.
        EngineHost.LoadScene("Scene8");
        EngineHost.Step();
        foreach (var member in outfit.Keys)
            Assert.Equal(outfit[member].Where(n => member != "Hippo_papa" || Resources.Load<GameObject>("Scene7/" + n).GetComponent<Entity>().currentPart != EntityPart.Leg),
                Worn(member == "Pepa" ? "Peppa" : member));
        EngineHost.LoadScene("Scene9");
        EngineHost.Step();
        foreach (var member in outfit.Keys) Assert.Equal(outfit[member], Worn(member));
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Scene10", 60));
        Play.NoException(trace);
    }

    [Fact]
    public void Scene7_Rack_HeldWithoutSidewaysMoveStopsWithoutError_AndKeepsOnlyTheClothesOfTheOneInTurn()
    {
        var trace = Play.Fresh("Scene7");
        EngineHost.Run(0.5f);
        // Over a second of a finger moving only up and down ends the drag.
        var at = new Vector3(640, 600, 0);
        for (int i = 0; i < 45; i++)
        {
            EngineHost.Pointer(at + new Vector3(0, i % 2, 0), true);
            EngineHost.Step();
        }
        EngineHost.Pointer(at, false);
        EngineHost.Step();
        Play.NoException(trace);
        Assert.True(EngineHost.RunUntil(() => Scene7.instance.currentActivePlayer != null, 30));
        Assert.All(Object.FindObjectsOfType<SmoothScroll>(), s => Assert.Equal(s.GetComponentInChildren<Entity>(true).forPepa, s.isNeedScroll));
    }

    [Fact]
    public void Scene7_Rack_DraggedSidewaysThenHeldStill_StopsUnderTheFinger()
    {
        var trace = Play.Fresh("Scene7");
        Assert.True(EngineHost.RunUntil(() => Scene7.instance.game, 60));
        var at = new Vector3(640, 600, 0);
        for (int i = 0; i < 10; i++)
        {
            EngineHost.Pointer(at - new Vector3(20 * i, 0, 0), true);
            EngineHost.Step();
        }
        // The finger stays down without moving: after a second the row stands still.
        EngineHost.Run(1.5f);
        var pieces = Object.FindObjectsOfType<SmoothScroll>();
        var held = pieces.Select(p => p.transform.position.x).ToArray();
        EngineHost.Run(0.5f);
        Assert.Equal(held, pieces.Select(p => p.transform.position.x));
        EngineHost.Pointer(at - new Vector3(180, 0, 0), false);
        EngineHost.Step();
        Play.NoException(trace);
    }

    // ---- Scene8 -------------------------------------------------------------------------------------------

    static void StartScene8()
    {
        var scene = Scene8.instance;
        Assert.True(EngineHost.RunUntil(() => scene.currentGameState == Scene8_GameState.inGame, 30));
    }

    static bool Wanted(Scene8_Food f) => Scene8_Podnos.instance.list_WantedFood.Any(w => w.currentWantedFood_Source.name == f.name);

    /// <summary>The free dish on a table nearest Pepa that is (or is not) one of the menu's dishes still missing.</summary>
    static Scene8_Food FreeDish(bool wanted)
    {
        var missing = Scene8_Podnos.instance.list_WantedFood.Where(w => !w.isCollected).Select(w => w.currentWantedFood_Source.name);
        float pepa = GameObject.Find("Peppa").transform.position.x;
        return Object.FindObjectsOfType<Scene8_Food>()
            .Where(f => f.currentState == FoodState.none && f.GetComponent<BoxCollider2D>().enabled && missing.Contains(f.name) == wanted)
            .OrderBy(f => Mathf.Abs(f.transform.position.x - pepa)).FirstOrDefault();
    }

    /// <summary>Opens the tray's board, sends back the given dishes and closes it.</summary>
    static void Board(IEnumerable<Scene8_Food> remove)
    {
        Kit.Tap("Podnos");
        foreach (var f in remove.ToArray()) Tap(f);
        Kit.Tap("Close");
    }

    /// <summary>A wanted dish put on the tray, sent back from the board and the board closed at once.</summary>
    static Scene8_Food DishSentBack()
    {
        var dish = FreeDish(true);
        Tap(dish);
        EngineHost.Run(0.5f);
        Board(new[] { dish });
        return dish;
    }

    [Fact]
    public void Scene8_SixMenuDishesOnTheTray_WrongOneSentBack_EndsInThePhoto()
    {
        var trace = Play.Fresh("Scene8");
        StartScene8();
        var junk = FreeDish(false);
        Tap(junk);
        Assert.True(EngineHost.RunUntil(() => Play.Heard(trace, "hp-17", "hp-18", "hp-38", "hp-39", "hp-40"), 10));
        Board(new[] { junk });
        Assert.Equal(FoodState.none, junk.currentState);
        var slots = Scene8_Podnos.instance.list_PodnosFoodPlace;
        Assert.True(EngineHost.RunUntil(() =>
        {
            // George's help may put a wrong dish on the tray: it is sent back before going on.
            var wrong = slots.Where(s => s.currentFood && !Wanted(s.currentFood)).Select(s => s.currentFood);
            if (wrong.Any()) Board(wrong);
            else if (FreeDish(true) is Scene8_Food dish) Tap(dish);
            EngineHost.Run(0.5f);
            return EngineHost.ActiveScene == "MainMenu";
        }, 240));
        Play.Passed(trace, "Scene8", "Scene9");
        Assert.True(Play.Heard(trace, "hp-62"));
    }

    [Fact]
    public void Scene8_DishPlacedAgainWhileItFliesHome_ReachesItsSlot()
    {
        Play.Fresh("Scene8");
        StartScene8();
        var dish = DishSentBack();
        Tap(dish);
        var slot = Scene8_Podnos.instance.list_PodnosFoodPlace.Single(s => s.currentFood == dish);
        Assert.True(EngineHost.RunUntil(() => Vector2.Distance(dish.transform.position, slot.positionOnPodnos.position) < 0.01f, 5));
    }

    [Fact]
    public void Scene8_DishSentBackAfterItsTableWentAway_TakenOnAFullTray_ReturnsToTheTrash()
    {
        var trace = Play.Fresh("Scene8");
        StartScene8();
        var dish = FreeDish(true);
        Tap(dish);
        // The family walks on until the dish's table is left behind and removed; sent back, it goes to the trash.
        Assert.True(EngineHost.RunUntil(() => !dish.defaultPosition, 60));
        Board(new[] { dish });
        var trash = GameObject.Find("TrashPoint").transform;
        Assert.True(EngineHost.RunUntil(() => Vector2.Distance(dish.transform.position, trash.position) < 0.05f, 5));

        // Wrong dishes fill the tray; then the free dish at the trash is put on it, as George's help does.
        var slots = Scene8_Podnos.instance.list_PodnosFoodPlace;
        Assert.True(EngineHost.RunUntil(() =>
        {
            if (FreeDish(false) is Scene8_Food junk) Tap(junk);
            EngineHost.Run(0.5f);
            return slots.All(s => s.currentFood);
        }, 60));
        Scene8_Podnos.instance.PlaceFood(dish);
        Assert.True(EngineHost.RunUntil(() => dish.GetComponent<BoxCollider2D>().enabled, 5));
        Assert.True(Vector2.Distance(dish.transform.position, trash.position) < 0.05f);
        Play.NoException(trace);
    }

    [Fact]
    public void Scene8_SecondVisit_RemovedDishGetsHome_OldSceneHearsNoTray_GeorgeTakesNoDishThatIsNotFree()
    {
        var trace = Play.Fresh("Scene8");
        EngineHost.Run(1);
        EngineHost.LoadScene("Scene8");
        StartScene8();
        var dish = DishSentBack();
        Assert.True(EngineHost.RunUntil(() => Vector2.Distance(dish.transform.position, dish.defaultPosition.position) < 0.05f, 5));
        Assert.DoesNotContain(trace, l => l.Contains("couldn't be started"));

        // Every dish taken (none free on the tables) for longer than George's longest wait.
        for (int i = 0; i < 400; i++)
        {
            foreach (var f in Object.FindObjectsOfType<Scene8_Food>()) f.currentState = FoodState.onTablica;
            EngineHost.Step();
        }
        Assert.False(Play.Heard(trace, "hp-59", "hp-60"));
        Assert.All(Scene8_Podnos.instance.list_PodnosFoodPlace, s => Assert.Null(s.currentFood));
        Play.NoException(trace);
    }
}
