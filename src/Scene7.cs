/*
 * Runs a dressing game in which the four characters take turns asking for clothes that the player
 * drags onto them. Process drives the scene: after Pepa's intro line it starts SmallGame for each
 * character in turn and polls the shared busy flag, which SmallGame holds true from the
 * character's arrival to its departure. Each round sets currentActivePlayer, and
 * CheckIsDropCorrect and MoveToCorrectPlace use it to accept a dragged entity and hand it to that
 * character's EntityPlayer. Drag results arrive through static DragGame events and make Pepa
 * speak. After the last round everyone walks off, celebrates, and the scene hands off through
 * StaticParams.Photo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scene7: DragGame {


    public static Scene7 instance = null;
    public bool debug = false;

    private PlayerController pepaController = null;
    private PlayerController georgeController = null;
    private PlayerController mamaController = null;
    private PlayerController papaController = null;
    private bool controlIsHard = false;
    public PlayerController currentActivePlayer = null;
    public bool busy = false;
    private IEnumerator ieHelper = null;


    void Awake() {
        instance = this;
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
        InitLayers();
    }

    private void Start() {
        controlIsHard = false;
        StartCoroutine(Process());

        OverrideHelperDelay(10);

        // Chooses the layout by aspect ratio. 16:9 is about 1.78 and 3:2 is 1.5, so a 4:3 screen
        // (about 1.33) falls to the last branch, which enables camera movement and sets the camera
        // scale to 6.5.
        if (Camera.main.aspect >= 1.7) {
            Debug.Log("16:9");
        }
        else if (Camera.main.aspect >= 1.5) {
            Debug.Log("3:2");
        }
        else {
            Debug.Log("4:3");
            CameraController.instance.moveAllowed = true;
            CameraController.instance.SetScale(6.5f);
        }
    }

    /// <summary>
    /// The DragGame events are static, so every handler added here is removed again in OnDisable;
    /// otherwise a disabled or destroyed scene would still receive them.
    /// </summary>
    void OnEnable() {
        // The delegate signature of OnGameFinished selects the parameterless EDropCorrect
        // overload, so finishing the game triggers no speech and no bloom change.
        DragGame.OnGameFinished += EDropCorrect;
        DragGame.OnDropCorrect += EDropCorrect;
        DragGame.OnDropWrong += EDropWrong;
        DragGame.OnHelperFirst += DragGame_OnHelperFirst;
        DragGame.OnHelperSecond += DragGame_OnHelperSecond;
        DragGame.OnDropWrongNoPar += DragGame_OnDropWrongNoPar;
    }

    void OnDisable() {
        DragGame.OnGameFinished -= EDropCorrect;
        DragGame.OnDropCorrect -= EDropCorrect;
        DragGame.OnDropWrong -= EDropWrong;
        DragGame.OnHelperFirst -= DragGame_OnHelperFirst;
        DragGame.OnHelperSecond -= DragGame_OnHelperSecond;
        DragGame.OnDropWrongNoPar -= DragGame_OnDropWrongNoPar;
    }

    void DragGame_OnDropWrongNoPar() {
        StartCoroutine(StaticParams.Say(pepaController, new string[7] { "hp-38", "hp-39", "hp-40", "hp-48", "hp-49", "hp-50", "hp-51" }, true));
    }

    private void InitLayers() {
        StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.BACK);
        StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.fOURTH);
        StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);
    }

    private void Update() {

        if (controlIsHard) {
            UpdateHard();
        }
        else {
            base.UpdateEasy();
        }

        // Pressing C rebuilds Pepa's wish. Her wanted list is emptied and every entity's
        // reservation is released before EntityController recomputes the wanted entities, so any
        // entity can be picked again. Pepa then takes her next entity and the cloud shows it.
        if(Input.GetKeyDown(KeyCode.C)) {
            Debug.Log("KeyCode.C");
            pepaController.GetComponent<EntityPlayer>().list_MyWantedEntities.Clear();

            foreach (Entity item in EntityController.instance.list_allEntities) {
                item.reserved = false;
            }

            EntityController.instance.SetWantedEntities();
            pepaController.GetComponent<EntityPlayer>().SetNextEntity();
            EntityController.instance.CloudSetWantedEntity(pepaController);
        }
    }

    void EDropCorrect() {
        
    }

    /// <summary>
    /// On a correct drop Pepa comments, and the dropped entity loses the bloom highlight that
    /// SmallGame turned on for wanted entities.
    /// </summary>
    void EDropCorrect(DragGame_Child element, DragGame_Parent parent) {
        StartCoroutine(StaticParams.Say(pepaController, new string[7] { "hp-41", "hp-42", "hp-43", "hp-44", "hp-45", "hp-46", "hp-47" }, true));
        element.GetComponent<Entity>().TurnOFFBloom();
    }

    void EDropWrong(DragGame_Child element, DragGame_Parent parent) {
        Debug.Log("DropWrong");
        StartCoroutine(StaticParams.Say(pepaController, new string[7] { "hp-38", "hp-39", "hp-40", "hp-48", "hp-49", "hp-50", "hp-51" }, true));
    }

    void DragGame_OnHelperSecond() {
        StartCoroutine(StaticParams.Say(pepaController, "hp-53", true));
    }

    void DragGame_OnHelperFirst() {
        StartCoroutine(StaticParams.Say(pepaController, "hp-52", true));
    }

    IEnumerator Process() {
        yield return new WaitForSeconds(1.2f);

        while(pepaController.TalkDelayed("hp-36", true)) {
            yield return new WaitForEndOfFrame();
        }

        // SmallGame sets busy to true before its first yield, and StartCoroutine runs a coroutine
        // up to that yield at once. The busy poll below therefore cannot see a stale false and
        // skip ahead to the next character.
        StartCoroutine(SmallGame(pepaController, "AwayPoint_pepa"));
        while(busy) {
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(SmallGame(georgeController, "AwayPoint_george"));
        while(busy) {
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(SmallGame(mamaController, "AwayPoint_mama"));
        while(busy) {
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(SmallGame(papaController, "AwayPoint_papa"));
        while(busy) {
            yield return new WaitForSeconds(0.5f);
        }
        StopHelper();
        papaController.Walk("AwayPoint_papa (1)");
        pepaController.Walk("AwayPoint_pepa (1)");
        mamaController.Walk("AwayPoint_mama (1)");
        georgeController.Walk("AwayPoint_george (1)");

        // GroupWalkCheck stays true while any of the four is still walking, so the scene resumes
        // only after all have reached their second away points.
        yield return new WaitWhile (() => GroupWalkCheck());

            StartCoroutine(JoyEffect(papaController));
            StartCoroutine(JoyEffect(pepaController));
            StartCoroutine(JoyEffect(mamaController));
            StartCoroutine(JoyEffect(georgeController));

            StaticParams.PushEffectFireworks();

            Debug.Log("END");

            while(pepaController.TalkDelayed("hp-54", true)) {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(2f);

            yield return new WaitForSeconds(0.3f);
            StartCoroutine(StaticParams.Photo("Scene6", "Scene8"));

    }

    /// <summary>
    /// Each character starts the joy animation after its own random delay of 0.01 to 0.5 s, so the
    /// four do not react in the same frame.
    /// </summary>
    private IEnumerator JoyEffect (PlayerController _pc) {
        yield return new WaitForSeconds(UnityEngine.Random.RandomRange(0.01f, 0.5f));
        _pc.animPlayer.SetBool("joy", true);
    }

    private IEnumerator SmallGame (PlayerController _PlayerController, string _wayAway) {
        // This must be set first, because GenderSort below, CheckIsDropCorrect and
        // MoveToCorrectPlace all read currentActivePlayer during this round.
        currentActivePlayer = _PlayerController;
        // The clothes rack keeps only what the new active character can wear.
        ScrollBase.instance.GenderSort();
        busy = true;
        _PlayerController.Walk("WayPoint_1");

        StopHelper();
        while(_PlayerController.WalkCheck()) {
            yield return new WaitForEndOfFrame();
        }

        while(pepaController.TalkDelayed("hp-37", true)) {
            yield return new WaitForEndOfFrame();
        }

        // Once Pepa's request line ends, the character picks its next wanted entity and the cloud
        // shows it. The loop below then highlights each entity in that character's wanted list
        // with bloom.
        _PlayerController.GetComponent<EntityPlayer>().SetNextEntity();
        _PlayerController.GetComponent<EntityPlayer>().SetCloud();
        EntityController.instance.CloudSetWantedEntity(_PlayerController);

        foreach (Entity item in currentActivePlayer.GetComponent<EntityPlayer>().list_MyWantedEntities) {
            Debug.Log(item.name);
            item.TurnONBloom();
        }

        OverrideLevelParams(2, false, string.Empty, _PlayerController);
        StartGame();

        // game belongs to the DragGame base, and the round lasts until it becomes false. It is
        // polled every 0.5 s, so the celebration can start up to half a second late.
        while(game) {
            yield return new WaitForSeconds(0.5f);
        }

        _PlayerController.animPlayer.Play("joy");
        yield return new WaitForSeconds(1.5f);
        EntityController.instance.CloudHide();

        _PlayerController.Walk(_wayAway);

        while(_PlayerController.WalkCheck()) {
            yield return new WaitForEndOfFrame();
        }

        // Once the character arrives, walking stops. One second later busy is cleared, which lets
        // Process start the next round.
        _PlayerController.WalkStop(WalkDirection.inverse);
        yield return new WaitForSeconds(1f);
        busy = false;

    }

    /// <summary>
    /// Returns a rejected item to the ClothPos transform found under the item's parent. placed is
    /// cleared, busyBack stays true for the whole trip, and the sorting order and layer are
    /// restored only after arrival.
    /// </summary>
    public override IEnumerator MoveBack (Transform _objectToMove) {
        _objectToMove.GetComponent<DragGame_Child>().placed = false;
        _objectToMove.GetComponent<DragGame_Child>().busyBack = true;
        Transform defaultPos = (_objectToMove.GetComponent<DragGame_Child>()).transform.parent.transform.FindChild("ClothPos");
        do {
            // Each frame the item covers deltaTime × 5 of the remaining gap, which is about 8% at
            // 60 fps, so it slows as it nears the target. The do-while always takes at least one
            // step and ends within 0.05 units.
            _objectToMove.transform.position = Vector2.Lerp(_objectToMove.transform.position, defaultPos.position, Time.deltaTime * 5f);
            yield return new WaitForEndOfFrame();
        } while(Vector2.Distance(_objectToMove.transform.position, defaultPos.position) > 0.05f);

        _objectToMove.GetComponent<DragGame_Child>().busyBack = false;
        _objectToMove.GetComponent<DragGame_Child>().ReturnDefault__OrderInLayer();
        _objectToMove.GetComponent<DragGame_Child>().ReturnDefault__SortingLayer();

    }

    public override IEnumerator MoveToCorrectPlace (Transform _from, Transform _to) {
        yield return new WaitForEndOfFrame();
        _from.GetComponent<DragGame_Child>().ReturnDefault__OrderInLayer();
        _from.GetComponent<DragGame_Child>().ReturnDefault__SortingLayer();
        currentActivePlayer.GetComponent<EntityPlayer>().PlaceCorrectEntity(_from.GetComponent<Entity>());
    }

    /// <summary>
    /// A drop is correct only when the target parent, the dragged transform and its DragGame_Child
    /// all exist and the active character's EntityPlayer wants the dragged Entity. The parent that
    /// was hit only has to be non-null; it does not otherwise affect the answer.
    /// </summary>
    public override bool CheckIsDropCorrect (DragGame_Parent hit2, Transform hit) {

        if(!hit2) {
            return false;
        }

        if(!hit) {
            return false;
        }

        if(!hit.GetComponent<DragGame_Child>()) {
            return false;
        }

        if (currentActivePlayer.GetComponent<EntityPlayer>().CheckAmIWanThisEntity(hit.GetComponent<Entity>())) {
                return true;
            }
		

        return false;

    }

    private bool GroupWalkCheck () {

        if(mamaController.WalkCheck() ||papaController.WalkCheck() ||pepaController.WalkCheck() ||georgeController.WalkCheck() ) {
            return true;
        }

        return false;
    }

    private void RunHelperClothes (PlayerController _pc) {
        if(ieHelper != null) {
            StopCoroutine(ieHelper);
        }

        ieHelper = HelperClothe(_pc);
        StartCoroutine(ieHelper);
    }

    private void StopHelperClothes (PlayerController _pc) {
        if(ieHelper != null) {
            StopCoroutine(ieHelper);
        }
    }

    private IEnumerator HelperClothe (PlayerController _pc) {
        while(game) {

            yield return new WaitForSeconds(1f);
        }
    }

}
