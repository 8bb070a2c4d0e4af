/*
 * Runs a lift minigame in five rounds. Each round names a target floor and waits for the player to
 * click the matching panel button. It then counts the floor display up to that floor, opens the
 * doors and walks that round's group out. Start launches a depth-sorting loop and Process, which
 * starts SmallGame for floors 3, 5, 7, 9 and 11 in turn and waits on the shared isGame flag
 * between rounds. Update and SmallGame share targetHit and isChoiceDone, and currentFloor carries
 * over from one round to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene3_LiftGame : MonoBehaviour
{
    private PlayerController pepaController;
    private PlayerController georgeController;
    private PlayerController mamaController;
    private PlayerController papaController;

    private PlayerController Leo_sonController;
    private PlayerController Cat_papaController;
    private PlayerController Dog_sonController;
    private PlayerController Cat_daughterController;
    private PlayerController Dog_grandpaController;
    private PlayerController Pig_grandpaController;
    private PlayerController Leo_grandpa;

    private PlayerController Dog_grandmaController;
    private PlayerController Cat_grandmaController;

    private PlayerController Jiraffe_mama;
    private PlayerController Jiraffe_son;

    /// <summary>
    /// Floor number of the current round; Update compares clicked button numbers against it, and
    /// the floor loop in SmallGame stops when currentFloor reaches it.
    /// </summary>
    private int targetHit;


    private Animator animLift;

    TextMesh textFloorNumber;
    /// <summary>
    /// True from the start of a SmallGame until its very end; it gates click handling in Update and
    /// is what Process waits on between rounds.
    /// </summary>
    bool isGame;

    /// <summary>
    /// Set only by a correct click in Update and reset at the start of each round; SmallGame stays
    /// on the button panel until it turns true.
    /// </summary>
    bool isChoiceDone;

    List<LayerWorker> list_LayerElements = new List<LayerWorker>();
    /// <summary>
    /// Handle of the running hint-animation coroutine, kept so StartHelperThing and StopHelperThing
    /// can stop that exact coroutine.
    /// </summary>
    IEnumerator ieHelperThing;

    private void Awake()
    {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();

        Leo_sonController = GameObject.Find("Leo_son").GetComponent<PlayerController>();
        Cat_papaController = GameObject.Find("Cat_papa").GetComponent<PlayerController>();
        Dog_sonController = GameObject.Find("Dog_son").GetComponent<PlayerController>();
        Cat_daughterController = GameObject.Find("Cat_daughter").GetComponent<PlayerController>();
        Dog_grandpaController = GameObject.Find("Dog_grandpa").GetComponent<PlayerController>();
        Pig_grandpaController = GameObject.Find("Pig_grandpa").GetComponent<PlayerController>();
        Leo_grandpa = GameObject.Find("Leo_grandpa").GetComponent<PlayerController>();

        Dog_grandmaController = GameObject.Find("Dog_grandma").GetComponent<PlayerController>();
        Cat_grandmaController = GameObject.Find("Cat_grandma").GetComponent<PlayerController>();

        Jiraffe_mama = GameObject.Find("Jiraffe_mama").GetComponent<PlayerController>();
        Jiraffe_son = GameObject.Find("Jiraffe_son").GetComponent<PlayerController>();


        textFloorNumber = GameObject.Find("FloorNumber").GetComponent<TextMesh>();
        foreach (var item in FindObjectsOfType<Scene3_Lift_OnButtons>())
        {
            list_LiftButtonsParams.Add(item);
        }

        animLift = GameObject.Find("Lift").GetComponent<Animator>();

        int _so = GameObject.Find("LiftGame_1").GetComponent<SpriteRenderer>().sortingOrder;

        // Puts every floor label under ButtonsPanel one sorting step above the LiftGame_1 sprite;
        // with _so = 10, each label gets 11.
        foreach (var item in GameObject.Find("ButtonsPanel").GetComponentsInChildren<TextMesh>())
        {
            item.GetComponent<Renderer>().sortingOrder = _so + 1;
        }
    }

    void Start() {
        foreach(var item in FindObjectsOfType<LayerWorker>())
        {
            list_LayerElements.Add(item);
        }
        // LayerWork loops forever, so it runs alongside Process for the life of this object.
        StartCoroutine(LayerWork());

        StartCoroutine(Process());
    }


    void Update() {
        if (isGame && Input.GetMouseButtonDown(0))
        {
            // The ray is cast from this object's Camera at the click point with a zero direction,
            // so it only hits 2D colliders lying under that point.
            RaycastHit2D _hit = Physics2D.Raycast(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (_hit.collider != null)
            {
                if (_hit.collider.GetComponent<Scene3_Lift_OnButtons>())
                {
                    // Only the button whose number equals targetHit ends the choice; any other
                    // button just plays a different set of phrase keys, and the player can click
                    // again.
                    if (_hit.collider.GetComponent<Scene3_Lift_OnButtons>().number == targetHit)
                    {
                        Debug.Log("correct");

                        StartCoroutine(StaticParams.Say(pepaController, new string[] { "hp-41", "hp-42", "hp-43", "hp-44", "hp-45", "hp-46", "hp-47" }, true));

                        isChoiceDone = true;
                    }
                    else
                    {
                        StartCoroutine(StaticParams.Say(pepaController, new string[] { "hp-38", "hp-39", "hp-40", "hp-48", "hp-49", "hp-50", "hp-51" }, true));
                    }
                }
            }
        }
    }

    IEnumerator Process()
    {

        CameraController.instance.AllowMove(true);
        CameraController.instance.SetSpeedMove(4);
        CameraController.instance.SetSpeedScale(4);
        CameraController.instance.SetTarget(0, 0);
        CameraController.instance.SetScale(5);

        textFloorNumber.text = currentFloor.ToString();

        // StartCoroutine runs SmallGame up to its first yield at once, so isGame is already true
        // when this WaitWhile is first checked; the wait lasts until SmallGame clears it.
        StartCoroutine(SmallGame(Jiraffe_mama, 3, new PlayerController[] { Jiraffe_mama, Jiraffe_son }));
        yield return new WaitWhile(() => isGame);

        StartCoroutine(SmallGame(Leo_grandpa, 5, new PlayerController[] { Leo_grandpa, Leo_sonController }));
        yield return new WaitWhile(() => isGame);
        StartCoroutine(SmallGame(Dog_sonController, 7, new PlayerController[] { Dog_grandmaController, Dog_grandpaController, Dog_sonController}));
        yield return new WaitWhile(() => isGame);
        StartCoroutine(SmallGame(Cat_daughterController, 9, new PlayerController[] { Cat_daughterController, Cat_grandmaController, Cat_papaController }));
        yield return new WaitWhile(() => isGame);

        StartCoroutine(SmallGame(pepaController, 11, new PlayerController[] { pepaController, mamaController, papaController, georgeController }));
        yield return new WaitWhile(() => isGame);


        yield return new WaitForEndOfFrame();
        StartCoroutine(StaticParams.Photo("Scene3", "Scene5"));

    }

    /// <summary>
    /// One round, in which _pc speaks the request and _chars leave the lift at the end. _target
    /// must equal some button's number, because GetCurrentButton returns null otherwise and
    /// ChangeDecoration would fail.
    /// </summary>
    IEnumerator SmallGame(PlayerController _pc, int _target, PlayerController[] _chars)
    {

        isGame = true;
        isChoiceDone = false;

        targetHit = _target;

        ChangeDecoration();

        // WaitWhile calls TalkDelayed every frame and moves on once it returns false; every
        // dialogue wait here follows this pattern.
        yield return new WaitWhile(() => Pig_grandpaController.TalkDelayed("m-8", true));

        // The spoken request comes from the target button's phrase field.
        yield return new WaitWhile(() => _pc.TalkDelayed(GetCurrentButton().phrase, true));

        CameraController.instance.SetTarget("PanelLookAtPoint");
        CameraController.instance.SetScale(1.35f);

        GetComponent<Animator>().applyRootMotion = true;

        StartHelperThing(GetCurrentButton());

        // Blocks until Update registers a click on the button numbered targetHit, while the hint
        // animation repeats every 5 seconds.
        yield return new WaitWhile(() => isChoiceDone == false);
        StopHelperThing();

        CameraController.instance.SetTarget(0, 0);
        CameraController.instance.SetScale(5);
        yield return new WaitForSeconds(2);

        GetComponent<Animator>().applyRootMotion = false;


        GetComponent<Animator>().SetBool("move", true);

        yield return new WaitForEndOfFrame();

        SoundEffectsController.Play_By_Name_Delayed("lift_move");

        GetComponent<Animator>().Play("Lift_Camera_Stop");

        // The do-while always advances at least one floor, one every 3 seconds. From floor 1 with
        // target 3, the display shows 2 after 3 s and 3 after 6 s, and the next round starts from
        // 3.
        do
        {
            yield return new WaitForSeconds(3);
            currentFloor++;
            textFloorNumber.text = currentFloor.ToString();
        } while (currentFloor != targetHit);


        SoundEffectsController.StopAll();
        SoundEffectsController.StopAnd_Play_By_Name_Once("lift_open");
        animLift.SetBool("isOpen", true);
        GetComponent<Animator>().SetTrigger("stop");

        GetComponent<Animator>().SetBool("move", false);

        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(2.5f);


        if (_pc.playerType == PlayerType.pEpa)
        {
            yield return new WaitWhile(() => _pc.Talk("hp-117", true));

            yield return new WaitForEndOfFrame();
            yield return new WaitWhile(() => Pig_grandpaController.Talk("m-11", true));
        }

        // Every walk is started first, then the second and third waypoints are queued, so the
        // group moves together through PointLiftOut, PointLiftOut (1) and PointLiftOut (2).
        foreach (var item in _chars)
        {
            item.Walk("PointLiftOut", 0.6f);
        }
        foreach (var item in _chars)
        {
            item.WalkAddQueue("PointLiftOut (1)");
        }
        foreach (var item in _chars)
        {
            item.WalkAddQueue("PointLiftOut (2)");
        }

        // GroupWalkCheck is true only while every character's WalkCheck is true, so this wait ends
        // as soon as any one of them returns false.
        yield return new WaitWhile(() => GroupWalkCheck(_chars));


        SoundEffectsController.StopAnd_Play_By_Name_Once("lift_Close");
        animLift.SetBool("isOpen", false);

        yield return new WaitForSeconds(2.5f);
        // Clearing isGame releases the WaitWhile in Process, which then starts the next round.
        isGame = false;
    }


    IEnumerator LayerWork()
    {
        while (true) {
            // Sorts by y in descending order, then gives index i the order i * 20; objects at y 2,
            // 0 and -1 get 0, 20 and 40.
            list_LayerElements.Sort((us1, us2) => us2.transform.position.y.CompareTo(us1.transform.position.y));
            for (int i = 0; i < list_LayerElements.Count; i++)
            {
                list_LayerElements[i].SetTemp__OrderInLayer(i * 20);
            }

            yield return new WaitForSeconds(0.35f);
        }
    }

    /// <summary>
    /// Counts the characters whose WalkCheck is true and reports whether all of them are; an empty
    /// array gives 0 == 0, which is true.
    /// </summary>
    bool GroupWalkCheck(PlayerController[] _chars)
    {
        int _cur = 0;
        foreach (var item in _chars)
        {
            if (item.WalkCheck())
            {
                _cur++;
            }
        }
        if (_cur == _chars.Length)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    List<Scene3_Lift_OnButtons> list_LiftButtonsParams = new List<Scene3_Lift_OnButtons>();

    /// <summary>
    /// Starts at 1 and only ever increases; it is never reset between rounds.
    /// </summary>
    int currentFloor = 1;


    public void StopHelperThing()
    {
        if (ieHelperThing != null)
        {
            StopCoroutine(ieHelperThing);
        }
    }

    /// <summary>
    /// Stops any hint coroutine already running before starting the new one, so at most one hint
    /// loop plays at a time.
    /// </summary>
    void StartHelperThing(Scene3_Lift_OnButtons _thing)
    {
        if (ieHelperThing != null)
        {
            StopCoroutine(ieHelperThing);
        }

        ieHelperThing = HelperThing(_thing);
        StartCoroutine(ieHelperThing);

    }

    IEnumerator HelperThing(Scene3_Lift_OnButtons _thing)
    {
        // The first hint plays one frame late and then repeats every 5 seconds until
        // StopHelperThing ends the coroutine.
        yield return new WaitForEndOfFrame();
        while (true)
        {
            _thing.HelperPlayAnim();
            yield return new WaitForSeconds(5);
        }
    }

    /// <summary>
    /// Linear search for the first button whose number equals targetHit; returns null when none
    /// matches.
    /// </summary>
    Scene3_Lift_OnButtons GetCurrentButton()
    {
        foreach (var item in list_LiftButtonsParams)
        {
            if (item.number == targetHit)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides every assigned door decoration, then shows the target's only; the target button must
    /// have one.
    /// </summary>
    void ChangeDecoration()
    {
        foreach (var item in list_LiftButtonsParams)
        {
            if (item.goDoorDecoration)
            {
                item.goDoorDecoration.SetActive(false);
            }
        }
        GetCurrentButton().goDoorDecoration.SetActive(true);
    }

}
