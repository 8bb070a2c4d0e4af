/*
 * Runs a walking meal game. The four characters walk right past a row of tables, and each table
 * receives three dishes drawn in turn from a shuffled food list; new tables spawn ahead of Pepa
 * and old ones are destroyed behind her. currentGameState switches between two modes. In inGame,
 * clicking a free dish puts it on the tray, and George also adds the nearest free dish from time
 * to time. In onPodnos, walking stops, the tray's table view is open, and clicked dishes are taken
 * off. Tray events make Pepa speak, and when the tray reports its task completed, isGameEnded lets
 * Process play the closing lines and hand off through StaticParams.Photo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene8: MonoBehaviour {

    public Scene8_GameState currentGameState = Scene8_GameState.none;

    public static Scene8 instance = null;
    private PlayerController pepaController;
    private PlayerController georgeController;
    private PlayerController mamaController;
    private PlayerController papaController;
    private Scene8_Podnos podnos;
    private Scene8_FoodTable foodTable;
    public GameObject goEelementsSource;

    public List<GameObject> list_FoodSource = new List<GameObject>();
    public List<Scene8_Food> list_RandomFoodSource = new List<Scene8_Food>();
    private List<GameObject> list_Tables = new List<GameObject>();
    private List<Scene8_Food> list_AllFoodOnScene = new List<Scene8_Food>();

    /// <summary>
    /// Tables are spaced distanceX apart along x, and lastXpos holds the x of the last spawned
    /// table, so the first spawn lands at 16.61 + 18.7 = 35.31.
    /// </summary>
    private float distanceX = 18.7f;
    private float lastXpos = 16.61f;
    public Animator Telega;
    private int iteratorCounter = 1;
    /// <summary>
    /// Stays false until MenuCloseEvent. While it is false, clicks are ignored, this object does
    /// not follow George, and Getter adds nothing.
    /// </summary>
    private bool game = false;
    private Transform hit;
    private bool isGameEnded = false;
    private IEnumerator ieHelper = null;



    void Awake() {
        instance = this;

        pepaController = GameObject.Find("Peppa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
        podnos = FindObjectOfType<Scene8_Podnos>();
        // These static events are subscribed here and removed in OnDestroy.
        Scene8_Podnos.OnPodnosFull += PodnosFull;
        Scene8_Podnos.OnPodnosTaskCompleted += Scene8_Podnos_OnPodnosTaskCompleted;
        Scene8_Podnos.OnPodnosFoodPlaced_CorrectFood += Scene8_Podnos_OnPodnosFoodPlaced_CorrectFood;
        Scene8_Podnos.OnPodnosFoodPlaced_WrongFood += Scene8_Podnos_OnPodnosFoodPlaced_WrongFood;
        foodTable = (Scene8_FoodTable) Helpers.Find("FoodTable", typeof(Scene8_FoodTable));
        Telega = GameObject.Find("Telega_").GetComponent<Animator>();
        Telega.enabled = false;

    }

    void OnDestroy() {
        Scene8_Podnos.OnPodnosFull -= PodnosFull;
        Scene8_Podnos.OnPodnosTaskCompleted -= Scene8_Podnos_OnPodnosTaskCompleted;
        Scene8_Podnos.OnPodnosFoodPlaced_CorrectFood -= Scene8_Podnos_OnPodnosFoodPlaced_CorrectFood;
        Scene8_Podnos.OnPodnosFoodPlaced_WrongFood -= Scene8_Podnos_OnPodnosFoodPlaced_WrongFood;
    }

    void Scene8_Podnos_OnPodnosFoodPlaced_WrongFood() {
        StartCoroutine(StaticParams.Say(pepaController, new string[5] {"hp-17", "hp-18", "hp-38", "hp-39", "hp-40" }, true));
    }

    void Scene8_Podnos_OnPodnosFoodPlaced_CorrectFood() {
        StartCoroutine(StaticParams.Say(pepaController, new string[6] {"hp-15", "hp-19", "hp-21", "hp-41", "hp-42", "hp-43" }, true));
    }

    /// <summary>
    /// Completion stops play. Setting game to false and the state to none also silences Getter and
    /// the hints, walking stops, and isGameEnded releases Process.
    /// </summary>
    void Scene8_Podnos_OnPodnosTaskCompleted() {
        Debug.Log("END");
        game = false;
        currentGameState = Scene8_GameState.none;
        All_Stop();
        isGameEnded = true;

    }

    /// <summary>
    /// Process is started first, but its opening 1.2 s wait means it reads nothing built below.
    /// Every table already in the scene gets three dishes from the shuffled list, which uses up
    /// three indices per table.
    /// </summary>
    void Start() {
        StartCoroutine(Process());
        RandomizeFood();
        
        foreach (var item in FindObjectsOfType<Scene8_Table>()) {
            item.GetComponent<Scene8_Table>().InstantiateFood(list_RandomFoodSource[IteratorNum()].gameObject, list_RandomFoodSource[IteratorNum()].gameObject, list_RandomFoodSource[IteratorNum()].gameObject);
            list_Tables.Add(item.gameObject);
        }

        pepaController.walkSpeed = 2.5f;
        georgeController.walkSpeed = 2.5f;
        mamaController.walkSpeed = 2.5f;
        papaController.walkSpeed = 2.5f;
        papaController.animPlayer.SetBool("Push", true);

        pepaController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        georgeController.WalkSetWalkAnimType(WalkAnimType.SpecRun);

        StartCoroutine(UpdateTableChecker());
        InitLayers();

        papaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, false, true);
        pepaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        mamaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        georgeController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        StartCoroutine(Getter(georgeController));

    }

    private void InitLayers() {
        StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.BACK);
        StaticParams.SetOrderInLayer("Peppa", CHARACTER_DEPTH.fOURTH);
        StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);

        StaticParams.SetLayer("Food_Menu_book", "up2");
    }

    /// <summary>
    /// Sorts the indices 0..Count-1 by random keys to get a permutation, so each source food
    /// appears once in list_RandomFoodSource; with 4 sources the result might be 2, 0, 3, 1. The
    /// list is appended to, so this runs once, from Start.
    /// </summary>
    void RandomizeFood() {
        System.Random rng = new System.Random(UnityEngine.Random.Range(0, int.MaxValue));
        int[] rndArray = Enumerable.Range(0, list_FoodSource.Count).OrderBy(n => rng.Next()).ToArray();

        for (int i = 0; i < rndArray.Length; i++) {
            list_RandomFoodSource.Add(list_FoodSource[rndArray[i]].GetComponent<Scene8_Food>());
        }
    }

    void Update() {
        
        // A click is handled only while game is true. A raycast with zero direction returns the
        // collider under the cursor's world point, if there is one.
        if(game && Input.GetMouseButtonDown(0)) {
            RaycastHit2D rayT = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            hit = rayT.transform;
            if(hit) {

                if(hit.GetComponent<Scene8_Food>()) {
                    ReloadHelper();
                    // A free dish can go onto the tray only while walking, and a dish on the table
                    // can be removed only while the tray view is open; other combinations are
                    // ignored. Every dish click restarts the hint timer.
                    if(hit.GetComponent<Scene8_Food>().currentState == FoodState.none && currentGameState == Scene8_GameState.inGame) {
                        podnos.PlaceFood(hit.GetComponent<Scene8_Food>());
                    }
                    else if(hit.GetComponent<Scene8_Food>().currentState == FoodState.onTablica && currentGameState == Scene8_GameState.onPodnos) {
                        podnos.RemoveFood(hit.GetComponent<Scene8_Food>());
                    }
                }
                else if(hit.GetComponent<Scene8_Podnos>()) {
                    ReloadHelper();
                    foodTable.gameObject.SetActive(true);
                    foodTable.OpenTable();
                    currentGameState = Scene8_GameState.onPodnos;
                    All_Stop();
                }
                else if(hit.name == "Close") {
                    ReloadHelper();
                    foodTable.CloseTable();
                    currentGameState = Scene8_GameState.inGame;
                    All_Walk();
                }

            }
        }

    }

    /// <summary>
    /// Runs once per second for the life of the scene. It spawns a table when Pepa comes within 10
    /// units of lastXpos, destroys one table more than 20 units behind her, and drops references to
    /// destroyed dishes.
    /// </summary>
    private IEnumerator UpdateTableChecker() {

        while(true) {

            if(lastXpos - pepaController.transform.position.x < 10) {
                InstantiateTable();
            }

            foreach (var item in list_Tables) {
                // Only one table is removed per pass. The break is needed because removing from
                // list_Tables inside its foreach would invalidate the enumerator, so any further
                // stale tables go on later passes.
                if(pepaController.transform.position.x - 20 > item.transform.position.x) {
                    list_Tables.Remove(item);
                    Destroy(item);
                    break;
                }
            }

            // Destroyed dishes compare equal to null under Unity's object equality. They are
            // counted first and then removed one per fresh enumeration, again so the list is not
            // changed while it is being iterated.
            int counter = 0;
            foreach (var item in list_AllFoodOnScene) {
                if(!item) {
                    counter++;
                }
            }

            for (int i = 0; i < counter; i++) {
                foreach (var item in list_AllFoodOnScene) {
                    if(!item) {
                        list_AllFoodOnScene.Remove(item);
                        break;
                    }
                }
            }

            yield return new WaitForSeconds(1);
        }

    }

    private void InstantiateTable() {
        GameObject table = Instantiate(goEelementsSource, TablePos(), Quaternion.identity);
        table.GetComponent<Scene8_Table>().InstantiateFood(list_RandomFoodSource[IteratorNum()].gameObject, list_RandomFoodSource[IteratorNum()].gameObject, list_RandomFoodSource[IteratorNum()].gameObject);
        list_Tables.Add(table);
    }

    private Vector3 TablePos() {
        lastXpos += distanceX;
        return new Vector3(lastXpos, 0, 0);
    }

    /// <summary>
    /// Advances before returning and wraps to 0 once past the last index. Because it starts from 1,
    /// the first index returned is 2, and with 5 foods the sequence runs 2, 3, 4, 0, 1, 2. The list
    /// must not be empty.
    /// </summary>
    private int IteratorNum() {
        iteratorCounter++;

        if(iteratorCounter > list_RandomFoodSource.Count - 1) {
            iteratorCounter = 0;
        }
        return iteratorCounter;
    }

    void LateUpdate() {
        
        // While play is on, this object's x eases toward George's x, covering deltaTime × 2 of the
        // gap each frame; y and z stay where they are.
        if (game) {
            transform.position = Vector3.Lerp(transform.position, new Vector3(georgeController.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// Hints start after the menu book is shown and the second line ends, and play itself begins
    /// when MenuCloseEvent is called. The poll on isGameEnded holds back the outro until the tray
    /// reports completion.
    /// </summary>
    private IEnumerator Process() {
        yield return new WaitForSeconds(1.2f);

        while(pepaController.TalkDelayed("hp-55", true)) {
            yield return new WaitForEndOfFrame();
        }

        Helpers.Find("Food_Menu_book").SetActive(true);

        yield return new WaitForSeconds(1f);

        while (pepaController.TalkDelayed("hp-56")) {
            yield return new WaitForEndOfFrame();
        }

        ReloadHelper();

        while (!isGameEnded) {
            yield return new WaitForSeconds(0.5f);
        }

        while (pepaController.TalkDelayed("hp-62")) {
            yield return new WaitForEndOfFrame();
        }

        while (pepaController.TalkDelayed("hp-63")) {
            yield return new WaitForEndOfFrame();
        }

        while (pepaController.TalkDelayed("hp-64")) {
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(JoyEffect(papaController));
        StartCoroutine(JoyEffect(pepaController));
        StartCoroutine(JoyEffect(mamaController));
        StartCoroutine(JoyEffect(georgeController));

        StaticParams.PushEffectFireworks();

        yield return new WaitForSeconds(2.5f);
        StartCoroutine(StaticParams.Photo("Scene8", "Scene9"));

    }

    private IEnumerator JoyEffect (PlayerController _pc) {
        yield return new WaitForSeconds(UnityEngine.Random.RandomRange(0.01f, 0.5f));
        _pc.animPlayer.SetBool("joy", true);
    }

    /// <summary>
    /// Passes 10000 to Walk for all four characters and enables the Telega animator; All_Stop
    /// reverses both.
    /// </summary>
    private void All_Walk() {
        pepaController.Walk(10000);
        georgeController.Walk(10000);
        mamaController.Walk(10000);
        papaController.Walk(10000);
        Telega.enabled = true;
    }

    private void All_Stop() {
        pepaController.WalkStop(WalkDirection.none);
        georgeController.WalkStop(WalkDirection.none);
        mamaController.WalkStop(WalkDirection.none);
        papaController.WalkStop(WalkDirection.none);
        Telega.enabled = false;
    }

    private void PodnosFull() {
        Debug.Log("PodnosFull");
        StaticParams.Say(pepaController, string.Empty);
    }

    IEnumerator Getter (PlayerController _PlayerController) {

        while(true) {

            // After a random wait of 5 to 11 s, George puts the nearest free dish on the tray, but
            // only if the state is still inGame after the wait and a free dish is left.
            if (game && currentGameState == Scene8_GameState.inGame) {
                yield return new WaitForSeconds(UnityEngine.Random.Range(5, 12));

                //Выбор подходящей
                if (currentGameState == Scene8_GameState.inGame) {
                    Scene8_Food target = null;
                    // 99999 acts as an unreachably large starting distance, and only free dishes
                    // (state none) can become the target.
                    float minDist = 99999;

                    foreach (var item in list_AllFoodOnScene) {
                        if (item) {
                            float dist = Vector2.Distance(item.transform.position, _PlayerController.transform.position);
                            if (dist < minDist && item.currentState == FoodState.none && currentGameState == Scene8_GameState.inGame) {
                                minDist = dist;
                                target = item;
                            }
                        }
                    }
                    // When no free dish exists, the loop starts over and, if the state is still
                    // inGame, waits another random interval.
                    if (!target) continue;

                    _PlayerController.animPlayer.Play("joy");
                    StartCoroutine(StaticParams.Say(pepaController, new string[2] { "hp-59", "hp-60" }, true));
                    podnos.PlaceFood(target);
                    Debug.Log(target.name);
                }

            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Registers a dish for Getter and for the periodic cleanup, and records whether the tray wants
    /// it; Scene8_Food's hint loop reads that flag.
    /// </summary>
    public void FoodOnSceneAdd (Scene8_Food _Scene8_Food) {
        list_AllFoodOnScene.Add(_Scene8_Food);
        _Scene8_Food.isThisWantedFood = podnos.CheckAmIWantThisFood(_Scene8_Food);
    }

    /// <summary>
    /// Starts play by setting game and the inGame state, starting the walk, and hiding the given
    /// object.
    /// </summary>
    public void MenuCloseEvent (GameObject _go) {
        game = true;
        currentGameState = Scene8_GameState.inGame;
        All_Walk();
        _go.SetActive(false);
    }

  

    /// <summary>
    /// Each call restarts the 7-second hint countdown. A hint therefore plays only after 7 s
    /// without a relevant click, and then repeats every 7 s.
    /// </summary>
    public virtual void ReloadHelper() {
        Debug.Log("RunHelper()");
        if(ieHelper != null) {
            StopCoroutine(ieHelper);
        }

        ieHelper = Helper();
        StartCoroutine(ieHelper);
    }

    /// <summary>
    /// The hint depends on the state when the wait ends: hp-61 while walking, hp-58 with the tray
    /// open, and none in state none.
    /// </summary>
    private IEnumerator Helper() {
        while(true) {
            yield return new WaitForSeconds(7);

            switch (currentGameState) {
                case Scene8_GameState.none:
                    break;
                case Scene8_GameState.inGame:
                    StartCoroutine(StaticParams.Say(pepaController, "hp-61", true));
                    break;
                case Scene8_GameState.onPodnos:
                    StartCoroutine(StaticParams.Say(pepaController, "hp-58", true));
                    break;
                default:
                    break;
            }
        }
    }


}
