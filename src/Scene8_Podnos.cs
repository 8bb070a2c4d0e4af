/*
 * Runs the tray for a food-collecting task. Six dishes are chosen as wanted, shown in a menu, then
 * lifted to a header row, and the player drops dishes onto six tray slots. Each placement is
 * checked against the wanted list by object name, marked collected and reported through events,
 * and a completion event fires once all six are collected. Each slot keeps one move coroutine,
 * which OpenTable and ReturnFromTable replace to carry the tray's dishes to a table and back.
 * Dishes removed from the tray fly home on moves kept per dish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene8_Podnos : MonoBehaviour {

    /// <summary>
    /// Raised by PlaceFood when no slot is free, before the dish bounces home.
    /// </summary>
    public static event Podnos OnPodnosFull;
    /// <summary>
    /// Raised when the last wanted dish is marked collected, just before the correct-food event for
    /// that same dish.
    /// </summary>
    public static event Podnos OnPodnosTaskCompleted;
    /// <summary>
    /// The correct event fires when a dish matches an uncollected wanted entry. The wrong event
    /// fires when it matches no entry at all. A repeat of an already collected dish raises neither.
    /// </summary>
    public static event Podnos OnPodnosFoodPlaced_CorrectFood;
    public static event Podnos OnPodnosFoodPlaced_WrongFood;

    public delegate void Podnos();

    public static Scene8_Podnos instance;
    /// <summary>
    /// Filled in Awake with six slots, each holding at most one dish in currentFood.
    /// </summary>
    public List<PodnosFoodPlace> list_PodnosFoodPlace = new List<PodnosFoodPlace>();
    /// <summary>
    /// Filled in Awake with six entries. Placed food is matched to them by GameObject name, not by
    /// reference.
    /// </summary>
    public List<WantedFoodParams> list_WantedFood = new List<WantedFoodParams>();

    private Transform trashPoint;
    private Animator anim_Food_Menu;
    // The homeward move of each dish sent back from the board, so placing that dish again stops it.
    private Dictionary<Scene8_Food, IEnumerator> homeMovers = new Dictionary<Scene8_Food, IEnumerator>();

    private void Awake() {
        instance = this;
        trashPoint = GameObject.Find("TrashPoint").transform;

        // Slots 1–3 get sorting order 1 and slots 4–6 get order 2, so dishes in the second three
        // draw over the first three where they overlap.
        for(int i = 1; i <= 6; i ++){
            PodnosFoodPlace podnosPlace = new PodnosFoodPlace();
            switch(i){
                case 1:
                    podnosPlace.orderInLayer = 1;
                    break;
                case 2:
                    podnosPlace.orderInLayer = 1;
                    break;
                case 3:
                    podnosPlace.orderInLayer = 1;
                    break;
                case 4:
                    podnosPlace.orderInLayer = 2;
                    break;
                case 5:
                    podnosPlace.orderInLayer = 2;
                    break;
                case 6:
                    podnosPlace.orderInLayer = 2;
                    break;
          }
            podnosPlace.positionOnPodnos = transform.FindChild("FoodPos_" + i.ToString());
            // This iterator is never started; it only gives every slot a mover so the
            // StopCoroutine calls in PlaceFood and StopAllMovers always have one to pass. Its null
            // arguments are touched only if it runs.
            podnosPlace.mover = IEPlaceFood(null, null, null);
            list_PodnosFoodPlace.Add(podnosPlace);
        }

        anim_Food_Menu = (Animator)Helpers.Find("Food_Menu_book", typeof(Animator));
        GenerateWantedFood();
    }

    public class WantedFoodParams{
        public GameObject currentWantedFood_Source;
        public Scene8_Food currentWantedFood_OnSceneObj;
        public bool isCollected;
        public GameObject goOK;
        public Transform transPosTOP;
        public Transform transPosMenu;
    }

    private void Start() {
    }

    private void GenerateWantedFood(){
        // Entries 0–5 of the returned array index Scene8's food sources, so the array must hold at
        // least six indexes.
        int[] toMas = StaticParams.GenerateRandomMas(Scene8.instance.list_FoodSource.Count - 1);

        for (int i = 0; i < 6; i ++ ){
            WantedFoodParams wf = new WantedFoodParams();
            wf.currentWantedFood_Source = Scene8.instance.list_FoodSource[toMas[i]];
            // Menu spot, header spot and tick object are looked up by the same 1-based suffix, so
            // entry i uses objects numbered i + 1.
            wf.transPosMenu = (Transform)Helpers.Find("Food_Menu_food_" + (i + 1).ToString(), typeof(Transform));
            wf.transPosTOP = (Transform)Helpers.Find("WantedFood_FoodPos_" + (i + 1).ToString(), typeof(Transform));
            wf.goOK = (GameObject)Helpers.Find("WantedFood_OK_" + (i + 1).ToString(), typeof(GameObject));
            list_WantedFood.Add(wf);
        }
    }

    public void ShowWantedFoodInMenu(){
        StartCoroutine(IEShowWantedFoodInMenu());
    }

    /// <summary>
    /// Spawns each wanted dish at its menu spot 0.1 s apart, with its collider off so it cannot be
    /// picked up. After a further 1 s, all dishes are sent to the header.
    /// </summary>
    private IEnumerator IEShowWantedFoodInMenu(){
        foreach(WantedFoodParams item in list_WantedFood){
            GameObject go = Instantiate(item.currentWantedFood_Source);
            go.transform.position = item.transPosMenu.position;
            // The copy keeps the source's name because every wanted check compares names.
            go.name = item.currentWantedFood_Source.name;
            item.currentWantedFood_OnSceneObj = go.GetComponent<Scene8_Food>();
            item.currentWantedFood_OnSceneObj.GetComponent<Animator>().enabled = true;
            item.currentWantedFood_OnSceneObj.GetComponent<BoxCollider2D>().enabled = false;
            item.currentWantedFood_OnSceneObj.currentState = FoodState.onHeader;
            StaticParams.SetLayer(item.currentWantedFood_OnSceneObj.transform, "up2");
            StaticParams.SetOrderInLayer(item.currentWantedFood_OnSceneObj.transform, 1);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(IEShotWantedFoodTop());
    }

    private IEnumerator IEShotWantedFoodTop(){
        foreach(WantedFoodParams item in list_WantedFood){
            // Reparenting comes first, so the dish is already a child of its header spot while it
            // moves there.
            item.currentWantedFood_OnSceneObj.transform.parent = item.transPosTOP;
            StartCoroutine(StaticParams.MoveToCorrectPlace(item.currentWantedFood_OnSceneObj.transform, item.transPosTOP));
            yield return new WaitForSeconds(0.1f);
        }
        // The closing animation starts once every move has been started; the moves themselves may
        // still be running.
        anim_Food_Menu.Play("Food_menuInverse");
    }

    /// <summary>
    /// Returns false only for a dish already collected, which PlaceFood then bounces back. A wrong
    /// dish still returns true and is placed on the tray.
    /// </summary>
    private bool CheckAmIWantThisFoodAndSetStatus(Scene8_Food _food){
        foreach(WantedFoodParams item in list_WantedFood){
            if(item.currentWantedFood_Source.name == _food.name){
                if(item.isCollected){
                    return false;
                }else{
                    item.goOK.SetActive(true);
                    item.isCollected = true;
                    // The completion check runs before the correct-food event, so on the sixth
                    // dish the task event is raised first.
                    CheckIsTaskCompleted();
                    OnPodnosFoodPlaced_CorrectFood();
                    return true;
                }
            }
        }
        OnPodnosFoodPlaced_WrongFood();
        return true;
    }

    /// <summary>
    /// Read-only test: true for any wanted dish, collected or not, with no state changed.
    /// </summary>
    public bool CheckAmIWantThisFood(Scene8_Food _food){
        foreach(WantedFoodParams item in list_WantedFood){
            if(item.currentWantedFood_Source.name == _food.name){
                return true;

            }
        }
        return false;
    }

    /// <summary>
    /// No break in the loop, so every entry with that name is cleared.
    /// </summary>
    private void RemoveGottenFood(Scene8_Food _food){
        foreach(WantedFoodParams item in list_WantedFood){
            if(item.currentWantedFood_Source.name == _food.name){
                item.goOK.SetActive(false);
                item.isCollected = false;
            }
        }
    }

    /// <summary>
    /// Returns at the first uncollected entry. The event can fire again if a dish is removed and
    /// placed back.
    /// </summary>
    private void CheckIsTaskCompleted(){
        foreach(WantedFoodParams item in list_WantedFood){
            if(!item.isCollected){
                return;
            }
        }
        OnPodnosTaskCompleted();
    }

    private void Update() {

        if(Input.GetKeyDown(KeyCode.A)){
            Debug.Log("Message");
        }
    }

    /// <summary>
    /// Uses the first free slot only: the dish is accepted there or bounced, and the method returns
    /// either way. With no free slot, the full event fires and the dish bounces toward a random
    /// slot and home. The collider is turned off at once and is re-enabled only by OnFull or
    /// OpenTable.
    /// </summary>
    public void PlaceFood(Scene8_Food _food){
        _food.GetComponent<BoxCollider2D>().enabled = false;
        // Stops a home move begun by RemoveFood, so the dish is not pulled toward two targets at
        // once.
        if (homeMovers.ContainsKey(_food)) {
            StopCoroutine(homeMovers[_food]);
        }

        foreach (PodnosFoodPlace item in list_PodnosFoodPlace) {
            if ( !item.currentFood ) {
                if ( CheckAmIWantThisFoodAndSetStatus(_food) ) {
                    item.currentFood = _food;

                    item.isBusy = true;
                    // Stops the slot's previous move before replacing it, so at most one mover per
                    // slot runs.
                    StopCoroutine(item.mover);
                    item.mover = IEPlaceFood(_food, item.positionOnPodnos, "up1");
                    StartCoroutine(item.mover);

                    _food.currentState = FoodState.onPodnos;
                    _food.transform.parent = item.positionOnPodnos.transform;

                    // The scale is reset because the dish has just been reparented under the slot
                    // anchor.
                    _food.transform.localScale = new Vector3(1, 1, 1);
                    SetOrderInLayer(_food.transform, item.orderInLayer);
                } else {
                    // Reached only for an already collected dish. It flies at a random slot and
                    // back home, and the slot stays free.
                    StartCoroutine(OnFull(_food.transform, list_PodnosFoodPlace[Random.Range(0, list_PodnosFoodPlace.Count)].positionOnPodnos));
                }

                return;
            }
        }

        OnPodnosFull();
        StartCoroutine(OnFull(_food.transform, list_PodnosFoodPlace[Random.Range(0, list_PodnosFoodPlace.Count)].positionOnPodnos));
    }

    /// <summary>
    /// Clears the wanted tick before freeing the slot. If the dish has no defaultPosition, the
    /// parent assignment below leaves it at the scene root while it flies to the trash point.
    /// </summary>
    public void RemoveFood(Scene8_Food _food){
        foreach (PodnosFoodPlace item in list_PodnosFoodPlace) {
            if (item.currentFood == _food) {
                RemoveGottenFood(_food);
                StopCoroutine(item.mover);
                // Food with no defaultPosition flies to the trash point instead. The homeward move is
                // kept by dish, not as the slot's mover, so stopping that slot's movers (closing the
                // board, another dish placed in the slot) cannot freeze it.
                homeMovers[_food] = IEPlaceFood(item.currentFood, item.currentFood.defaultPosition ? item.currentFood.defaultPosition : trashPoint, _food.defaulsSortingLayer);
                StartCoroutine(homeMovers[_food]);

                item.currentFood.currentState = FoodState.none;
                item.currentFood = null;
                item.isBusy = false;
                _food.transform.parent = _food.defaultPosition;

                _food.transform.localScale = new Vector3(1, 1, 1);
                StaticParams.SetLayer(_food.transform, _food.defaulsSortingLayer);
                StaticParams.SetOrderInLayer(_food.transform, _food.defaultOrderInLayer);
                break;
            }
        }
    }

    /// <summary>
    /// Slot i is sent to table place i, so the table list needs at least as many places as there
    /// are slots. Colliders are enabled so dishes can be picked up from the table.
    /// </summary>
    public void OpenTable(List<FoodTablePlace> list_FoodTablePlace){
        StopAllMovers();
        for (int i = 0; i < list_PodnosFoodPlace.Count; i ++){
            if(list_PodnosFoodPlace[i].currentFood){
                list_PodnosFoodPlace[i].currentFood.currentState = FoodState.onTablica;
                list_PodnosFoodPlace[i].mover = IEPlaceFood(list_PodnosFoodPlace[i].currentFood, list_FoodTablePlace[i].position, "up1");
                StartCoroutine(list_PodnosFoodPlace[i].mover);
                list_PodnosFoodPlace[i].currentFood.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Reverses OpenTable: dishes lose their colliders and move back to their own slot anchors.
    /// </summary>
    public void ReturnFromTable(){
        StopAllMovers();
        for (int i = 0; i < list_PodnosFoodPlace.Count; i ++){
            if(list_PodnosFoodPlace[i].currentFood){
                list_PodnosFoodPlace[i].currentFood.currentState = FoodState.onPodnos;
                list_PodnosFoodPlace[i].currentFood.GetComponent<BoxCollider2D>().enabled = false;
                StopCoroutine(list_PodnosFoodPlace[i].mover);
                list_PodnosFoodPlace[i].mover = IEPlaceFood(list_PodnosFoodPlace[i].currentFood, list_PodnosFoodPlace[i].positionOnPodnos, "up1");
                StartCoroutine(list_PodnosFoodPlace[i].mover);

            }
        }
    }

    /// <summary>
    /// Stops only the six slot movers; the per-dish home moves keep running.
    /// </summary>
    public void StopAllMovers(){
        foreach (PodnosFoodPlace item in list_PodnosFoodPlace) {
            StopCoroutine(item.mover);
        }
    }

    /// <summary>
    /// Flies the dish toward _to until it is within 0.5, then back home until within 0.05, then
    /// re-enables its collider. Each frame covers 7 × deltaTime of the remaining gap; at 60 fps
    /// that is about 0.117, so a gap of 3 shrinks to about 2.65 after one frame.
    /// </summary>
    private IEnumerator OnFull(Transform _from, Transform _to){
        // Food with no defaultPosition goes back to the trash point instead, as in RemoveFood.
        Transform home = _from.GetComponent<Scene8_Food>().defaultPosition ? _from.GetComponent<Scene8_Food>().defaultPosition : trashPoint;
        StaticParams.SetLayer(_from, "up1");
        do {
            _from.position = Vector2.Lerp(_from.position, _to.position, Time.deltaTime * 7f);
            yield return new WaitForEndOfFrame();
        } while ( Vector2.Distance(_from.position, _to.position) > 0.5f );

        do{
            _from.position = Vector2.Lerp(_from.position, home.position, Time.deltaTime * 7f);
            yield return new WaitForEndOfFrame();
        } while(Vector2.Distance(_from.position, home.position) > 0.05f);
        _from.GetComponent<BoxCollider2D>().enabled = true;
        StaticParams.SetLayer(_from, "Background");
    }

    /// <summary>
    /// Eases the dish in on the up1 layer, covering 5 × deltaTime of the gap each frame, about 8%
    /// at 60 fps. It switches to the given layer only after arriving within 0.01. If stopped early,
    /// the dish stays on up1.
    /// </summary>
    public IEnumerator IEPlaceFood(Scene8_Food _from, Transform _to, string _layer){
        StaticParams.SetLayer(_from.transform, "up1");
        do{
            _from.transform.position = Vector2.Lerp(_from.transform.position, _to.position, Time.deltaTime * 5f);
            yield return new WaitForEndOfFrame();
        } while(Vector2.Distance(_from.transform.position, _to.position) > 0.01f);
        StaticParams.SetLayer(_from.transform, _layer);
    }

    /// <summary>
    /// Includes inactive children, so parts hidden now keep the right order when shown. A null
    /// transform is ignored.
    /// </summary>
    private void SetOrderInLayer(Transform _Obj, int _sortingorder){
        if (_Obj) {
            SpriteRenderer[] mas = _Obj.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (SpriteRenderer item in mas) {
                item.sortingOrder = _sortingorder;
            }
        }
    }
}
