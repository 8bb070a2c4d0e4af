/*
 * Runs a level where the family and a pushing pig walk along a row of doors. At start it shuffles
 * the doors, lines up a set number of them with room numbers and a wanted item each, then adds a
 * hippo door, and moves leftover non-hippo doors far to the left. The Process coroutine drives
 * each stop: walk to the next door, wait for a tap on it (polled in Update), wait for the door's
 * static OnFinished event, then either play a pig line or run a search for that door's item.
 * Helper coroutines repeat hints until stopped, and after the last stop the scene celebrates and
 * moves on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene5 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so doors can reach StopHelper through it; it holds whichever instance woke
    /// last.
    /// </summary>
    public static Scene5 instance;

    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;
    PlayerController pig_Controller;

    /// <summary>
    /// Number of non-hippo doors placed in the row. The hippo door goes after them, so Process
    /// visits this many doors plus one.
    /// </summary>
    public int targetDoorsCountInScene = 5;

    /// <summary>
    /// Door slot k (from 0) is placed at x = zeroDoorPos + k * prefabDoorSizeX. With both at 5, the
    /// doors sit at 5, 10, 15, 20 and 25, and the hippo door sits at 30.
    /// </summary>
    public float prefabDoorSizeX = 5;
    public float zeroDoorPos = 5;

    /// <summary>
    /// Placed doors in walking order. Index doorsPassed is the current door for Process, SmallGame
    /// and the reminders.
    /// </summary>
    List<Scene5_Door> list_doorsQueue = new List<Scene5_Door>();
    /// <summary>
    /// Item configurations, shuffled and handed out one per non-hippo door. It needs at least
    /// targetDoorsCountInScene entries, or the index in Start runs past its end.
    /// </summary>
    public List<Scene5_PodnosParams> list_Scene5_PodnosParams = new List<Scene5_PodnosParams>();

    /// <summary>
    /// True while a tap on the current door is awaited. SmallGame clears it on the right hit, which
    /// releases Process.
    /// </summary>
    bool gameGoing;

    /// <summary>
    /// Set through the door's OnFinished event once its reaction and Pepa's line are over, and
    /// reset at the start of each stop.
    /// </summary>
    bool isDoorActionsEnded;
    int doorsPassed;

    Transform FollowPointPig;
    Transform TelegaTargetPos;

    /// <summary>
    /// True during the item search. SmallGame clears it when the right item is tapped.
    /// </summary>
    bool isSmallGamePig;
    Animator animTelega_;

    /// <summary>
    /// Kept so the running reminder can be stopped before a new one starts or when a door is
    /// tapped.
    /// </summary>
    IEnumerator ieHelper;

    void Awake()
    {
        instance = this;

        // initialize most needed references
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
        pig_Controller = GameObject.Find("Pig_papa").GetComponent<PlayerController>();

        FollowPointPig = GameObject.Find("FollowPointPig").transform;
        TelegaTargetPos = GameObject.Find("TelegaTargetPos").transform;

        animTelega_ = GameObject.Find("Telega_").GetComponent<Animator>();

        // The event is static, so a finish on any door sets the flag, not only on the current one.
        Scene5_Door.OnFinished += OnFinishAction;
    }

    void Start()
    {
        pig_Controller.animPlayer.SetBool("Push", true);

        //create randomness
        System.Random rnd = new System.Random(UnityEngine.Random.Range(0, int.MaxValue));

        //randomize order of things configuration
        var rndThings = (from n in Enumerable.Range(0, list_Scene5_PodnosParams.Count)
                  orderby rnd.Next()
                  select n).ToArray();

        Scene5_Door[] doors = FindObjectsOfType<Scene5_Door>();
        int[] rndDoors = (from n in Enumerable.Range(0, doors.Length)
                          orderby rnd.Next()
                          select n).ToArray();

        // Counts placed doors and gives both the room number (count + 1) and the x slot.
        int currentDoorsCount = 0; //defalt

        // place doors in random order
        for (int order = 0; order < doors.Length; order++)
            foreach (int i in rndDoors)
            {
                if (!doors[i].isUsed)
                    if (doors[i].thisDoorType != DoorType.hippo && order < targetDoorsCountInScene)
                    {
                        doors[i].isUsed = true;
                        doors[i].SetRoomNumber(currentDoorsCount + 1);
                        list_doorsQueue.Add(doors[i]);
                        // Moving the root shifts the whole prefab. Only x changes and y is kept.
                        doors[i].transform.root.transform.position = new Vector2(zeroDoorPos + currentDoorsCount * prefabDoorSizeX, doors[i].transform.root.transform.position.y);
                        currentDoorsCount++;

                        // The item is picked by order, so each placed non-hippo door gets a
                        // different shuffled entry. The hippo door gets none.
                        doors[i].myWantedThing = list_Scene5_PodnosParams[rndThings[order]];

                        break;
                    }
                    else if (doors[i].thisDoorType == DoorType.hippo && order == targetDoorsCountInScene)
                    {
                        doors[i].isUsed = true;
                        doors[i].SetRoomNumber(currentDoorsCount + 1);
                        list_doorsQueue.Add(doors[i]);
                        doors[i].transform.root.transform.position = new Vector2(zeroDoorPos + currentDoorsCount * prefabDoorSizeX, doors[i].transform.root.transform.position.y);
                        currentDoorsCount++;

                        break;
                    }
                    else if (doors[i].thisDoorType != DoorType.hippo && order > targetDoorsCountInScene)
                    {
                        doors[i].isUsed = true;
                        // An offset of -200 door widths keeps spare doors out of the walk. With
                        // the default values that is x = 5 - 1000 = -995.
                        doors[i].transform.root.transform.position = new Vector2(zeroDoorPos - 200 * prefabDoorSizeX, doors[i].transform.root.transform.position.y);
                    }
            }

        //first Init
        pepaController.animPlayer.Play("bag_idle_pEpa");
        georgeController.animPlayer.Play("bag_idle_george");
        mamaController.animPlayer.Play("bag_idle_mama");
        papaController.animPlayer.Play("bag_idle_papa");
        InitLayers();

        StartCoroutine(Process());
    }

    void InitLayers()
    {
        StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.BACK);
        StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.fOURTH);
        StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);
        StaticParams.SetOrderInLayer("Pig_papa", 100);
    }

    void Update()
    {
        // Both tap phases are polled here every frame, because Process only waits on the flags
        // they clear.
        SmallGame();
    }

    void OnFinishAction(bool _finished)
    {
        isDoorActionsEnded = _finished;
        Debug.Log("Message");
    }

    /// <summary>
    /// Main process of Scene5
    /// </summary>
    IEnumerator Process()
    {
        // The cart animation runs only while the group walks. It is switched on at each walk start
        // and off at each stop.
        animTelega_.enabled = false;

        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        //game part
        // pig says hello dialog
        yield return new WaitWhile(() => pig_Controller.Talk("m-12", true));

        //wait for pepa talk, say LETS GO to pig
        while (pepaController.TalkDelayed("hp-23", true))
        {
            yield return new WaitForEndOfFrame();
        }

        CameraController.instance.AllowMove(true);
        CameraController.instance.SetSpeedMove(3);

        //game!!!!
        do
        {
            isDoorActionsEnded = false;
            // The walk is ended by the position check below, not by covering this distance.
            float dist = 100f;

            animTelega_.enabled = true;

            pepaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
            georgeController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
            mamaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
            papaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);

            // group walk
            papaController.Walk(dist);
            georgeController.Walk(dist);
            mamaController.Walk(dist);
            pepaController.Walk(dist);
            pig_Controller.Walk(dist);

            //walk until pepa reaches the next door
            while (pepaController.transform.position.x < list_doorsQueue[doorsPassed].transform.position.x)
            {
                yield return new WaitForEndOfFrame();

                // Camera target and scale are set again on every frame of the walk.
                CameraController.instance.SetTarget(FollowPointPig);
                CameraController.instance.SetScale(5.7f);
            }

            //group stop 
            papaController.WalkStop(WalkDirection.right);
            georgeController.WalkStop(WalkDirection.right);
            mamaController.WalkStop(WalkDirection.right);
            pepaController.WalkStop(WalkDirection.right);
            pig_Controller.WalkStop(WalkDirection.right);

            animTelega_.enabled = false;

            //Let pepa do something with meeted door
            gameGoing = true;
            // Starts Pepa's reminder for this door. Tapping the door stops it through Action.
            StartHelper(list_doorsQueue[doorsPassed]);
            // The order matters: first the tap, then a fixed 2 s pause, then the door's finish
            // event. That event comes only after the door's sound and Pepa's line.
            yield return new WaitWhile(() => gameGoing);
            yield return new WaitForSeconds(2);
            yield return new WaitWhile(() => isDoorActionsEnded == false);

            //if meets hippo, u fail
            if (list_doorsQueue[doorsPassed].thisDoorType == DoorType.hippo)
            {
                // Hippo and reserved doors only get a pig line. isSmallGamePig stays false, so the
                // wait below passes at once.
                yield return new WaitWhile(() => pig_Controller.Talk("m-22", true));
            }
            //if meets non working door, u fail
            else if (list_doorsQueue[doorsPassed].thisDoorType == DoorType.reserved)
            {
                yield return new WaitWhile(() => pig_Controller.Talk("m-20", true));
            }
            //small game, need to find hidden thing
            else
            {
                // For the item search the camera moves to the cart and the flag is set. The item's
                // hint starts before the pig's two lines, so the player can already tap during
                // them.
                CameraController.instance.SetTarget(TelegaTargetPos);
                CameraController.instance.SetScale(4);
                isSmallGamePig = true;
                StartHelperThing(list_doorsQueue[doorsPassed].myWantedThing.goSceneThing);

                yield return new WaitWhile(() => pig_Controller.Talk("m-23", true));
                // The pig's request line comes from the item configuration given to this door.
                yield return new WaitWhile(() => pig_Controller.Talk(list_doorsQueue[doorsPassed].myWantedThing.phrase, true));
            }

            //wait for small game done
            yield return new WaitWhile(() => isSmallGamePig);
            StopHelperThing();
            doorsPassed++;
            // Starts the next door's reminder already during the walk. For the door at index
            // targetDoorsCountInScene it starts only on arrival.
            if (doorsPassed < targetDoorsCountInScene)
                StartHelper(list_doorsQueue[doorsPassed]);
        } while (doorsPassed != targetDoorsCountInScene + 1);

        StopHelper();

        //ala salut :)
        StaticParams.PushEffectFireworks();
        StartCoroutine(JoyEffect(papaController));
        StartCoroutine(JoyEffect(pepaController));
        StartCoroutine(JoyEffect(mamaController));
        StartCoroutine(JoyEffect(georgeController));

        yield return new WaitForSeconds(2.5f);

        //finale
        Debug.Log("Game ENDED!");
        StartCoroutine(StaticParams.Photo("Scene5", "Scene6"));
    }

    IEnumerator JoyEffect(PlayerController _pc)
    {
        yield return new WaitForSeconds(Random.RandomRange(0.01f, 0.5f));
        _pc.animPlayer.SetBool("joy", true);
    }

    void SmallGame()
    {
        if (gameGoing)
            if (Input.GetMouseButtonDown(0))
            {
                // A raycast with zero direction returns the collider lying under the tapped world
                // point.
                var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                    if (hit.collider.GetComponent<Scene5_Door>() == list_doorsQueue[doorsPassed])
                    {
                        hit.collider.GetComponent<Scene5_Door>().Action(pepaController);
                        // Only the door the family stands at reacts. Cleared after it is hit, so later
                        // taps in the same wait are ignored.
                        gameGoing = false;
                    }
            }
        if (isSmallGamePig)
            if (Input.GetMouseButtonDown(0))
            {
                var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (hit.collider != null)
                {

                    // The match is by GameObject name against thingName. Any other collider hit, a
                    // door included, gives the wrong-choice lines.
                    if (hit.collider.name == list_doorsQueue[doorsPassed].myWantedThing.thingName)
                    {
                        Debug.Log("CORRECT CHOICE");
                        // The hint blinking is stopped before the item flies to the door.
                        StopHelperThing();
                        StartCoroutine(StaticParams.Say(pepaController, new string[] { "hp-13", "hp-14", "hp-15","hp-21","hp-41","hp-42","hp-43" }, true));

                        list_doorsQueue[doorsPassed].GetThing();
                        // Clearing this releases the wait in Process.
                        isSmallGamePig = false;
                    }
                    else
                    {
                        StartCoroutine(StaticParams.Say(pepaController, new string[] { "hp-16", "hp-17", "hp-18"}, true));
                    }
                }

            }
    }

    // Pepa asks for all doors
    public void StopHelper()
    {
        if (ieHelper != null)
            StopCoroutine(ieHelper);
    }
    void StartHelper(Scene5_Door _nextDoor)
    {
        if (ieHelper != null)
            StopCoroutine(ieHelper);
        ieHelper = Helper(_nextDoor);
        StartCoroutine(ieHelper);
    }
    /// <summary>
    /// Loops while the door's isClichOnDoorDone is false, repeating a 10 s cycle. After 5 s Pepa
    /// says the reminder, and after another 5 s the door's MakeHelperEffect runs. The flag is
    /// checked again just before speaking.
    /// </summary>
    IEnumerator Helper(Scene5_Door _nextDoor)
    {
        yield return new WaitForEndOfFrame();

        while (!_nextDoor.isClichOnDoorDone)
        {
            if (_nextDoor.isClichOnDoorDone)
                break;
            yield return new WaitForSeconds(5);
            Debug.Log("Helper");

            if (_nextDoor.isClichOnDoorDone)
                break;
            StartCoroutine(Say(pepaController, "hp-24"));

            yield return new WaitForSeconds(5);
            _nextDoor.MakeHelperEffect();
        }
    }

    // Pepa asks for pig thing
    IEnumerator ieHelperThing;
    public void StopHelperThing()
    {
        if (ieHelperThing != null)
            StopCoroutine(ieHelperThing);
    }
    void StartHelperThing(GameObject _thing)
    {
        if (ieHelperThing != null)
            StopCoroutine(ieHelperThing);
        ieHelperThing = HelperThing(_thing);
        StartCoroutine(ieHelperThing);
    }
    /// <summary>
    /// Replays the item's "ThingsHelper" animation every 5 s. The loop has no exit, so only
    /// StopHelperThing ends it.
    /// </summary>
    IEnumerator HelperThing(GameObject _thing)
    {
        yield return new WaitForEndOfFrame();

        while (true)
        {
            _thing.GetComponent<Animator>().Play("ThingsHelper");
            yield return new WaitForSeconds(5);
            _thing.GetComponent<Animator>().Play("ThingsHelper");
            yield return new WaitForSeconds(5);
        }
    }

    IEnumerator Say(PlayerController _pepa, string _phrase)
    {
        // Any playing sound effects are cut before Pepa's line starts.
        SoundEffectsController.StopAll();
        while (_pepa.TalkDelayed(_phrase))
        {
            yield return new WaitForEndOfFrame();
        }
    }

    string GetPhraseDoor()
    {
        switch (doorsPassed + 1)
        {
            case 1: return string.Empty;
            case 2: return string.Empty;
            case 3: return string.Empty;
            case 4: return string.Empty;
            case 5: return string.Empty;
            case 6: return string.Empty;
            case 7: return string.Empty;
            default: return string.Empty;
        }
    }
}
