/*
 * Runs a scene in which four characters in turn order an ice cream that the player assembles in
 * four stages (rojok, icecream, syrup, finery), followed by a closing celebration. Process runs
 * Game once per controller and polls isSmallGame to keep the rounds in sequence. Game moves the
 * PodstavkaTrain stand, has pepaController read the order aloud, then arms UpdateEasy for each
 * stage through OverrideParamsEasy and waits until gameEasy clears. UpdateHard (drag) and
 * UpdateEasy (tap) share hit, partsLeft, nameChild, goDuplicate and currentOrder, and raise static
 * events that this component subscribes to in OnEnable. Coroutines only write targetCamSize and
 * targetCameraMove, and LateUpdate eases the camera toward them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scene12 : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance ran Awake most recently.
	/// </summary>
	public static Scene12 instance;

	/// <summary>
	/// Filled once in Awake, so copies instantiated later are not in it; TurnOffOtherItems toggles
	/// colliders only on these objects.
	/// </summary>
	Scene12_Ingredient[] mas_allIngredientsOnScene;
	PlayerController pepaController;
	PlayerController georgeController;
	PlayerController mamaController;
	PlayerController papaController;
	PlayerController Racoon_papaController;
	/// <summary>
	/// Active only during the rojok stage of Game.
	/// </summary>
	GameObject podstavkaAllIcecreams;


	Camera curCamera;
	/// <summary>
	/// Coroutines write these targets; only LateUpdate moves the camera toward them.
	/// </summary>
	float targetCamSize = 5f;
	Vector3 targetCameraMove = new Vector3 (0f, 0f, -10f);
	/// <summary>
	/// Chooses between the proportional Lerp and the constant-speed MoveTowards in LateUpdate.
	/// </summary>
	bool isCameraMoveLerp;

	/// <summary>
	/// Pools GenerateOrder draws from, one entry per stage; each list must be non-empty, because
	/// Random.Range(0, 0) returns 0 and indexing an empty list throws.
	/// </summary>
	public List<Ingredient> list_rojok = new List<Ingredient> ();
	public List<Ingredient> list_icecream = new List<Ingredient> ();
	public List<Ingredient> list_syrup = new List<Ingredient> ();
	public List<Ingredient> list_finery = new List<Ingredient> ();

	/// <summary>
	/// Set true by Game before its first yield and false at its end; Process waits on it between
	/// rounds.
	/// </summary>
	bool isSmallGame = false;
	OrderParams currentOrder;
	PlayerController currentActivePlayer;

	/// <summary>
	/// Arms UpdateHard; gameEasy below arms UpdateEasy.
	/// </summary>
	public bool game = false;
	public bool gameEasy = false;
	/// <summary>
	/// Transform under the pointer at the last press; UpdateHard still reads it on release to know
	/// which original item was dragged.
	/// </summary>
	Transform hit;
	public bool pressed = false;
	/// <summary>
	/// Number of accepted placements left in the current mode; at 0 the mode disarms and
	/// OnGameFinished fires.
	/// </summary>
	int partsLeft;
	bool isGetByName;
	string nameChild;
	string nameTarget;

	float helperTimer;
	/// <summary>
	/// Copy instantiated from Resources/Scene12 under the tapped object's name; that copy is what
	/// moves, while the original stays in place.
	/// </summary>
	GameObject goDuplicate;
	/// <summary>
	/// Lever animators, collected on the first Lever call and reused afterwards.
	/// </summary>
	List<Animator> mas_AnimLevers = new List<Animator>();

	/// <summary>
	/// Static events, raised only by UpdateHard and UpdateEasy.
	/// </summary>
	public static event DropCorrect OnDropCorrect;
	public static event DropCorrectOnePar OnDropCorrectOnePar;
	public static event DropCorrect OnDropWrong;
	public static event DropCorrectOnePar OnDropWrongOnePar;

	public static event GameFinished OnGameFinished;

	/// <summary>
	/// Every lookup here uses an exact object name; a missing object makes the GetComponent call
	/// throw.
	/// </summary>
	void Awake () {
		instance = this;

		pepaController = GameObject.Find ("Pepa").GetComponent<PlayerController> ();
		georgeController = GameObject.Find ("George").GetComponent<PlayerController> ();
		mamaController = GameObject.Find ("Hippo_mama").GetComponent<PlayerController> ();
		papaController = GameObject.Find ("Hippo_papa").GetComponent<PlayerController> ();
		Racoon_papaController = GameObject.Find ("Racoon_papa").GetComponent<PlayerController> ();

		mas_allIngredientsOnScene = FindObjectsOfType<Scene12_Ingredient> ();

		// These cloud fields are declared in the CLOUD region at the end of the class.
		gocloud_base = (Transform)Helpers.Find ("cloud_base", typeof(Transform));
		goCloud = (GameObject)Helpers.Find ("cloud1_ctrlr_", typeof(GameObject));
		animCloud = (Animator)Helpers.Find ("cloud1_ctrlr_", typeof(Animator));
		CloudEntityPos = (Transform)Helpers.Find ("CloudEntityPos", typeof(Transform));

		podstavkaAllIcecreams = Helpers.Find ("podstavkaAllIcecreams");

		curCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();

		InitLayers ();
	}

	/// <summary>
	/// The events are static, so subscriptions are removed in OnDisable; otherwise a disabled or
	/// destroyed instance would keep receiving them.
	/// </summary>
	void OnEnable() {
		OnGameFinished += GameFinishedMet;
		OnDropCorrect += OnDropCorrectMet;
		OnDropWrong += OnDropWrongMet;
		OnDropCorrectOnePar += Scene12_OnDropCorrectOnePar;
		OnDropWrongOnePar += Scene12_OnDropWrongOnePar;
	}

	void OnDisable() {
		OnGameFinished -= GameFinishedMet;
		OnDropCorrect -= OnDropCorrectMet;
		OnDropWrong -= OnDropWrongMet;
		OnDropCorrectOnePar -= Scene12_OnDropCorrectOnePar;
		OnDropWrongOnePar -= Scene12_OnDropWrongOnePar;
	}

	/// <summary>
	/// Tap-mode response to a wrong item: pepaController says one of the listed phrase keys.
	/// </summary>
	void Scene12_OnDropWrongOnePar (DragGame_Child element)
	{
		Debug.Log ("OnDropWrongMet");
		StartCoroutine (StaticParams.Say (pepaController,new[]{"hp-38","hp-39","hp-40", "hp-48","hp-49","hp-50","hp-51"}, true));
	}

	void Scene12_OnDropCorrectOnePar (DragGame_Child element)
	{
		Debug.Log ("OnDropCorrectMet!!");
		StartCoroutine (StaticParams.Say (pepaController,new[]{"hp-41","hp-42","hp-43", "hp-44","hp-45","hp-46","hp-47"},true));
	}

	/// <summary>
	/// Keeps OnGameFinished non-empty while enabled; UpdateHard and UpdateEasy invoke it without a
	/// null check, and invoking an empty event throws.
	/// </summary>
	void GameFinishedMet()
	{

	}

	/// <summary>
	/// Raised only by UpdateHard after a correct drop. For finery, the move UpdateHard started is
	/// replaced by one toward the finery slot on the current rojok, so currentOrder.currentRojok
	/// must already be stored.
	/// </summary>
	void OnDropCorrectMet(DragGame_Child _DragGame_Child, DragGame_Parent _DragGame_Parent) {
		Debug.Log ("OnDropCorrectMet");
		StartCoroutine (StaticParams.Say (pepaController,new[]{"hp-41","hp-42","hp-43", "hp-44","hp-45","hp-46","hp-47"},true));

		// The dropped object is the instantiated copy, whose name ends in "(Clone)", so Contains
		// still matches where an equality test would not.
		if (_DragGame_Child.name.Contains ("finery")) {
			_DragGame_Child.SetTemp__OrderInLayer ();
			// Stops the running mover so two coroutines don't pull the same transform toward
			// different points.
			if (_DragGame_Child.currentCoroutine != null) {
				StopCoroutine (_DragGame_Child.currentCoroutine);
			}

			// GetFineryPos belongs to Scene12_Ingredient on the stored rojok; its result is the
			// endpoint of the move.
			_DragGame_Child.currentCoroutine = MoveToCorrectPlace (_DragGame_Child.transform, currentOrder.currentRojok.GetComponent<Scene12_Ingredient> ().GetFineryPos(_DragGame_Child));
			StartCoroutine (_DragGame_Child.currentCoroutine);

			// Restores the normal sorting order only after the move above has finished.
			StartCoroutine (SetLayer (_DragGame_Child));
		}
	}

	void OnDropWrongMet(DragGame_Child _DragGame_Child, DragGame_Parent _DragGame_Parent) {
		Debug.Log ("OnDropWrongMet");
		StartCoroutine (StaticParams.Say (pepaController,new[]{"hp-38","hp-39","hp-40", "hp-48","hp-49","hp-50","hp-51"}, true));
	}

	/// <summary>
	/// Process first starts AutoFade and then yields for 1.2 s, so the four LoadPlayerEntity calls
	/// below run before any round begins; Racoon_papa gets no load.
	/// </summary>
	void Start () {
		StartCoroutine (Process ());
		papaController.GetComponent<EntityPlayer> ().LoadPlayerEntity (true, true, false, true);
		pepaController.GetComponent<EntityPlayer> ().LoadPlayerEntity (true, true, false, true);
		mamaController.GetComponent<EntityPlayer> ().LoadPlayerEntity (true, true, false, true);
		georgeController.GetComponent<EntityPlayer> ().LoadPlayerEntity (true, true, false, true);

	}



	/// <summary>
	/// Sorting orders: Pepa 180 is drawn in front, Racoon_papa -30 behind. The cloud's 60 sits one
	/// below the 61 that CloudSetWantedEntity gives its picture.
	/// </summary>
	void InitLayers() {
		StaticParams.SetOrderInLayer ("Hippo_papa", 120);
		StaticParams.SetOrderInLayer ("Hippo_mama", 160);
		StaticParams.SetOrderInLayer ("Pepa", 180);
		StaticParams.SetOrderInLayer ("George", 140);
		StaticParams.SetOrderInLayer ("cloud1_ctrlr_", 60);
		StaticParams.SetOrderInLayer ("Racoon_papa", -30);
	}

	/// <summary>
	/// Both run every frame, and each returns at once unless its own flag is set.
	/// </summary>
	void Update () {
		UpdateHard ();
		UpdateEasy ();
	}

	/// <summary>
	/// Runs after Update and the coroutines, so targets set this frame apply at once. The size
	/// moves a Time.deltaTime fraction of the remaining gap per frame: from 5 toward 3.75 at 60
	/// fps, about 5 + (−1.25 × 0.0167) ≈ 4.979 after one frame.
	/// </summary>
	void LateUpdate() {
		curCamera.orthographicSize = Mathf.Lerp (curCamera.orthographicSize, targetCamSize, Time.deltaTime);

		if (isCameraMoveLerp) {
			curCamera.transform.position = Vector3.Lerp (curCamera.transform.position, targetCameraMove, Time.deltaTime * 2f);
		} else {
			// Constant speed of at most 2 world units per second.
			curCamera.transform.position = Vector3.MoveTowards (curCamera.transform.position, targetCameraMove, Time.deltaTime * 2f);
		}
	}

	/// <summary>
	/// Rounds run in the order george, mama, papa, pepa. Each wait works only because Game sets
	/// isSmallGame before its first yield, and StartCoroutine runs Game up to that yield
	/// immediately; without that, the loop would see false and start the next round at once.
	/// </summary>
	IEnumerator Process()
	{
		StartCoroutine (StaticParams.AutoFade ());

		yield return new WaitForSeconds (1.2f);

		StartCoroutine (Game (georgeController));
		while (isSmallGame) {
			yield return new WaitForEndOfFrame ();
		}

		StartCoroutine (Game (mamaController));
		while (isSmallGame) {
			yield return new WaitForEndOfFrame ();
		}

		StartCoroutine (Game (papaController));
		while (isSmallGame) {
			yield return new WaitForEndOfFrame ();
		}

		StartCoroutine (Game (pepaController));
		while (isSmallGame) {
			yield return new WaitForEndOfFrame ();
		}

		//===============================

		targetCameraMove = new Vector3 (1.89f, 0f, -10f);
		// Staggered starts for the final group walk.
		georgeController.Walk ("Pos_George1");
		yield return new WaitForSeconds (0.4f);
		mamaController.Walk ("Pos_Mama1");
		yield return new WaitForSeconds (0.8f);
		papaController.Walk ("Pos_Papa1");
		yield return new WaitForSeconds (0.6f);
		pepaController.Walk ("Pos_Pepa1");

		// GroupWalkCheck covers only these four, not Racoon_papa.
		yield return new WaitWhile (() => GroupWalkCheck ());
		//povorachivaem golovy
		pepaController.WalkStop (WalkDirection.left);
		georgeController.WalkStop (WalkDirection.left);
		mamaController.WalkStop (WalkDirection.right);
		papaController.WalkStop (WalkDirection.right);
		// Re-evaluates TalkDelayed each frame until it returns false, the same polling used
		// throughout Game.
		yield return new WaitWhile (() => pepaController.TalkDelayed ("hp-113"));

		StartCoroutine (JoyEffect (papaController));
		StartCoroutine (JoyEffect (pepaController));
		StartCoroutine (JoyEffect (mamaController));
		StartCoroutine (JoyEffect (georgeController));

		StaticParams.PushEffectFireworks ();
		StaticParams.PushEffectFireworks ();
		StaticParams.PushEffectFireworks ();

		yield return new WaitForSeconds (2.2f);

		yield return new WaitForSeconds (0.3f);

		// Photo is started, not awaited, so the completion flag is written in this same frame.
		StartCoroutine (StaticParams.Photo ("Scene12", "Scene11"));
		PlayerPrefs.SetInt ("GameFullyCompleted", 1);
	}

	/// <summary>
	/// A random delay of 0.01–0.5 s keeps the four characters from starting joy in the same frame.
	/// </summary>
	IEnumerator JoyEffect(PlayerController _pc) {
		yield return new WaitForSeconds (Random.RandomRange (0.01f, 0.5f));
		_pc.animPlayer.SetBool ("joy", true);
	}

	#region GAME

	/// <summary>
	/// One round for one customer, in stages rojok, icecream, syrup, finery. Each stage sets
	/// currentOrder's target type and base type, shows the wanted item in the cloud, arms
	/// UpdateEasy, and waits for gameEasy to clear.
	/// </summary>
	IEnumerator Game(PlayerController _PlayerController) {
		currentActivePlayer = _PlayerController;

		// Aspect below 1.5 keeps size 5: 4:3 (1.33) gives 5, 16:9 (1.78) gives 5.5.
		targetCamSize = Camera.main.aspect < 1.5f ? 5f : 5.5f;
		targetCameraMove = new Vector3 (-1.5f, 0f, -10f);

		isSmallGame = true;

		// Each round gets a fresh random order; the ice-cream place collider stays on until the
		// icecream stage has finished.
		currentOrder = GenerateOrder ();
		currentOrder.bcIcecreamPlace.enabled = true;

		goCloud.transform.position = GameObject.Find ("CloudPos").transform.position;

		Racoon_papaController.Walk ("Pos_Racoon_papa");

		DragGame_Child PodstavkaTrain = GameObject.Find ("PodstavkaTrain").GetComponent<DragGame_Child> ();
		// Stops any mover still running from the previous round before starting a new one.
		if (PodstavkaTrain.currentCoroutine != null) {
			StopCoroutine (PodstavkaTrain.currentCoroutine);
		}
		PodstavkaTrain.currentCoroutine = MoveToCorrectPlace (PodstavkaTrain.transform, GameObject.Find ("PodstavkaTrain_zeroPos").transform);
		StartCoroutine (PodstavkaTrain.currentCoroutine);

		// isInMoveNow is set by MoveToCorrectPlace before its first yield, so this loop sees true
		// on its first check.
		while (PodstavkaTrain.isInMoveNow) {
			yield return new WaitForEndOfFrame ();
		}

		_PlayerController.Walk ("WayPointOrder");
		while (_PlayerController.WalkCheck ()) {
			yield return new WaitForEndOfFrame ();
		}

		//perechislena sostavnye ingredienty of zakaga

		while (pepaController.TalkDelayed ("hp-86", true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed (currentOrder.iceCream.phrase, true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed ("hp-91", true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed (currentOrder.rojok.phrase, true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed ("hp-96", true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed (currentOrder.syrup.phrase, true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed ("hp-101", true)) {
			yield return new WaitForEndOfFrame ();
		}
		while (pepaController.TalkDelayed (currentOrder.finery.phrase, true)) {
			yield return new WaitForEndOfFrame ();
		}

		while (pepaController.TalkDelayed ("hp-106", true)) {
			yield return new WaitForEndOfFrame ();
		}

		//<ROJOK>
		currentOrder.currentTargetIngredientType = currentOrder.rojok.ingredientType;
		currentOrder.currentIngredientBaseType = IngredientBaseType.rojok;

		CloudSetWantedEntity(Resources.Load<GameObject>("Scene12/" + currentOrder.currentTargetIngredientType.ToString()));

		podstavkaAllIcecreams.SetActive (true);

		// OverrideParamsEasy calls TurnOffOtherItems, which reads currentIngredientBaseType, so
		// both type fields have to be set before this call.
		OverrideParamsEasy (1, true, currentOrder.currentTargetIngredientType.ToString(), "PodstavkaTrain");

		while (gameEasy) {
			yield return new WaitForEndOfFrame ();
		}

		podstavkaAllIcecreams.SetActive (false);

		Debug.Log ("s");
		SoundEffectsController.StopAll ();
		targetCamSize = Camera.main.aspect < 1.5f ? 5f : 3.75f;
		targetCameraMove = new Vector3 (-1.5f, 0f, -10f);

		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();

		while (pepaController.TalkDelayed ("hp-107", true)) {
			yield return new WaitForEndOfFrame ();
		}

		//<MOROJENOE>
		currentOrder.currentTargetIngredientType = currentOrder.iceCream.ingredientType;
		currentOrder.currentIngredientBaseType = IngredientBaseType.icecream;

		OverrideParamsEasy (1, true, currentOrder.currentTargetIngredientType.ToString(), string.Empty);
		CloudSetWantedEntity(Resources.Load<GameObject>("Scene12/" + currentOrder.currentTargetIngredientType.ToString()));

		while (gameEasy) {
			yield return new WaitForEndOfFrame ();
		}

		Racoon_papaController.animPlayer.Play ("spade_work");

		if (PodstavkaTrain.currentCoroutine != null) {
			StopCoroutine (PodstavkaTrain.currentCoroutine);
		}
		PodstavkaTrain.currentCoroutine = MoveToCorrectPlace (PodstavkaTrain.transform, currentOrder.IcecreamPositionInMachine());
		StartCoroutine (PodstavkaTrain.currentCoroutine);

		while (PodstavkaTrain.isInMoveNow) {
			yield return new WaitForEndOfFrame ();
		}

		Debug.Log("EFFECT ICECREAM FALL");

		//EFFECT ICECREAM FALL
		Scene12_Ingredient ingrRojok = currentOrder.currentRojok.GetComponent<Scene12_Ingredient>();
		// The effect object is picked by the type name, and the rojok is tinted with the same
		// type.
		StartCoroutine (IcecreamEffect (currentOrder.iceCream.ingredientType));
		ingrRojok.AnimPlay ("iceCream");
		ingrRojok.SetRojokIceCreamColor(currentOrder.currentTargetIngredientType);

		yield return new WaitForSeconds (2f);

		if (PodstavkaTrain.currentCoroutine != null) {
			StopCoroutine (PodstavkaTrain.currentCoroutine);
		}
		PodstavkaTrain.currentCoroutine = MoveToCorrectPlace (PodstavkaTrain.transform, GameObject.Find ("RojokSiropPos").transform);
		StartCoroutine (PodstavkaTrain.currentCoroutine);

		while (PodstavkaTrain.isInMoveNow) {
			yield return new WaitForEndOfFrame ();
		}

		// The ice-cream place collider is disabled once the icecream stage is over.
		currentOrder.bcIcecreamPlace.enabled = false;

		targetCamSize = Camera.main.aspect < 1.5f ? 5f : 3.75f;
		targetCameraMove = new Vector3 (2.28f, 0f, -10f);

		Racoon_papaController.Walk ("Pos_Racoon_papa (1)");

		CloudHide ();
		_PlayerController.Walk ("WayPointOrder (1)");
		while (_PlayerController.WalkCheck ()) {
			yield return new WaitForEndOfFrame ();
		}

		goCloud.transform.position = GameObject.Find ("CloudPos (1)").transform.position;

		//==============

		while (pepaController.TalkDelayed ("hp-108", true)) {
			yield return new WaitForEndOfFrame ();
		}
		//icecream is done

		currentOrder.currentTargetIngredientType = currentOrder.syrup.ingredientType;
		currentOrder.currentIngredientBaseType = IngredientBaseType.syrup;

		CloudSetWantedEntity(Resources.Load<GameObject>("Scene12/" + currentOrder.currentTargetIngredientType.ToString()));

		OverrideParamsEasy (1, true, currentOrder.currentTargetIngredientType.ToString(), string.Empty);

		while (gameEasy) {
			yield return new WaitForEndOfFrame ();
		}

		Racoon_papaController.animPlayer.Play ("spade_work");

		StartCoroutine (IcecreamEffect (currentOrder.syrup.ingredientType));
		ingrRojok.AnimPlay ("Sirop");
		ingrRojok.SetRojokSiropColor(currentOrder.currentTargetIngredientType);

		yield return new WaitForSeconds (2f);

		targetCamSize = Camera.main.aspect < 1.5f ? 5f : 3.75f;
		targetCameraMove = new Vector3 (5.49f, 0f, -10f);

		Racoon_papaController.Walk ("Pos_Racoon_papa (2)");

		CloudHide ();
		if (PodstavkaTrain.currentCoroutine != null) {
			StopCoroutine (PodstavkaTrain.currentCoroutine);
		}
		PodstavkaTrain.currentCoroutine = MoveToCorrectPlace (PodstavkaTrain.transform, GameObject.Find("FineryPosForPodstavka").transform);
		StartCoroutine (PodstavkaTrain.currentCoroutine);

		while (PodstavkaTrain.isInMoveNow) {
			yield return new WaitForEndOfFrame ();
		}

		_PlayerController.Walk ("WayPointOrder (2)");
		while (_PlayerController.WalkCheck ()) {
			yield return new WaitForEndOfFrame ();
		}

		goCloud.transform.position = GameObject.Find ("CloudPos (2)").transform.position;
		while (pepaController.TalkDelayed ("hp-109", true)) {
			yield return new WaitForEndOfFrame ();
		}
		//</SIROP>		

		//<FINERY>
		currentOrder.currentRojok.gameObject.AddComponent<DragGame_Parent> ();
		currentOrder.currentRojok.gameObject.GetComponent<BoxCollider2D>().enabled = true;

		currentOrder.currentTargetIngredientType = currentOrder.finery.ingredientType;
		currentOrder.currentIngredientBaseType = IngredientBaseType.finery;

		CloudSetWantedEntity(Resources.Load<GameObject>("Scene12/" + currentOrder.currentTargetIngredientType.ToString()));

		// The target is the child of the rojok named "FineryPos_" plus the type; UpdateEasy looks
		// it up among currentRojok's children.
		OverrideParamsEasy (1, true, currentOrder.currentTargetIngredientType.ToString(), "FineryPos_" + currentOrder.currentTargetIngredientType.ToString());

		while (gameEasy) {
			yield return new WaitForEndOfFrame ();
		}

		CloudHide ();
		yield return new WaitForSeconds (1.5f);

		_PlayerController.Walk ("WayPointOrder (3)");
		while (_PlayerController.WalkCheck ()) {
			yield return new WaitForEndOfFrame ();
		}

		_PlayerController.animPlayer.Play ("joy");

		// The completed rojok's Entity is handed to this customer's EntityPlayer.
		_PlayerController.GetComponent<EntityPlayer> ().PlaceCorrectEntityWithoutSave (currentOrder.currentRojok.GetComponent<Entity> ());

		yield return new WaitForSeconds (1.2f);
		if (_PlayerController.playerType != PlayerType.pEpa) {
			_PlayerController.Walk ("WayPointOrder2");
		}

		while (_PlayerController.WalkCheck ()) {
			yield return new WaitForEndOfFrame ();
		}

		while (pepaController.TalkDelayed_RandomPhrase (new string[]{ "hp-110","hp-111","hp-112" }, true)) {
			yield return new WaitForEndOfFrame ();
		}
		//</FINERY>

		isSmallGame = false;
		Debug.Log ("---END---");
	}

	/// <summary>
	/// Shows the effect object named after the type for 2 s; it is used for both ice-cream and
	/// syrup types.
	/// </summary>
	IEnumerator IcecreamEffect(IngredientType _IngredientType) {
		GameObject go = Helpers.Find ("IcecreamEffect_" + _IngredientType.ToString());
		go.SetActive (true);

		yield return new WaitForSeconds (2f);
		go.SetActive (false);
	}

	/// <summary>
	/// Each part is drawn uniformly and independently; Random.Range with int bounds excludes the
	/// maximum, so a count of 3 gives index 0, 1 or 2. currentRojok is left unset until
	/// StoreCurrentRojok runs.
	/// </summary>
	OrderParams GenerateOrder() {
		return new OrderParams()
		{
			rojok = list_rojok[Random.Range(0, list_rojok.Count)],
			finery = list_finery[Random.Range(0, list_finery.Count)],
			iceCream = list_icecream[Random.Range(0, list_icecream.Count)],
			syrup = list_syrup[Random.Range(0, list_syrup.Count)],
			bcIcecreamPlace = GameObject.Find("IceCreamPlace").GetComponent<BoxCollider2D>()
		};
	}

	/// <summary>
	/// Only scene ingredients of the current stage's base type keep their colliders, so taps and
	/// raycasts can reach only that group. This is also why UpdateEasy's wrong branch fires only
	/// for items of the same group.
	/// </summary>
	void TurnOffOtherItems() {
		foreach (Scene12_Ingredient ig in mas_allIngredientsOnScene) {
			if (ig.currentIngreientBaseType == currentOrder.currentIngredientBaseType) {
				ig.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
			} else {
				ig.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			}
		}
	}

	/// <summary>
	/// Stops all sound effects before polling TalkDelayed each frame.
	/// </summary>
	IEnumerator Say(string _phrase) {
		SoundEffectsController.StopAll ();
		while (pepaController.TalkDelayed (_phrase)) {
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Arms the drag mode read by UpdateHard; nameTarget is left untouched.
	/// </summary>
	void OverrideParams(int _partsLeft, bool _isGetByName, string _nameChild) {
		partsLeft = _partsLeft;
		nameChild = _nameChild;
		isGetByName = _isGetByName;
		game = true;
		TurnOffOtherItems ();

		Debug.Log (currentOrder.currentIngredientBaseType +"    "+ currentOrder.currentTargetIngredientType);
	}

	/// <summary>
	/// Arms the tap mode read by UpdateEasy. An empty _nameTarget means no copy is created and the
	/// tapped object itself is reported.
	/// </summary>
	void OverrideParamsEasy(int _partsLeft, bool _isGetByName, string _nameChild, string _nameTarget) {
		partsLeft = _partsLeft;
		nameChild = _nameChild;
		isGetByName = _isGetByName;
		nameTarget = _nameTarget;
		gameEasy = true;
		TurnOffOtherItems ();

		Debug.Log (currentOrder.currentIngredientBaseType +"    "+ currentOrder.currentTargetIngredientType);
	}

	/// <summary>
	/// A destroyed or null object is skipped. animRojok is replaced only when the new rojok has an
	/// Animator, so otherwise the previous value remains.
	/// </summary>
	void StoreCurrentRojok(GameObject _goRojok) {
		if (_goRojok) {
			currentOrder.currentRojok = _goRojok.transform;
			if (_goRojok.GetComponent<Animator> ())
				currentOrder.animRojok = _goRojok.GetComponent<Animator> ();
		}
	}

	/// <summary>
	/// Drag mode: a press on an accepted DragGame_Child creates a copy that follows the pointer.
	/// Release over a DragGame_Parent is checked against the target type, and a rejected or
	/// returning copy slides back and is destroyed.
	/// </summary>
	void UpdateHard() {
		if (game) {
			if (partsLeft > 0) {
				if (Input.GetMouseButtonDown(0)){
					// A raycast with direction Vector2.zero returns the collider at the pointer's
					// point.
					RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					this.hit = hit2D.transform;

					if (this.hit) {
						// When isGetByName is false, any DragGame_Child is accepted; otherwise its
						// name must contain nameChild.
						if (this.hit.GetComponent<DragGame_Child>() && (!isGetByName || this.hit.name.Contains(nameChild))) {

							if (this.hit.GetComponent<DragGame_Child>().busyBack == false) {
								this.pressed = true;

								// Needs a prefab in Resources/Scene12 with exactly the hit
								// object's name.
								goDuplicate = Instantiate(Resources.Load<GameObject>("Scene12/" + this.hit.name), this.hit.transform.position, Quaternion.identity);
								// The copy's collider is off so that the release raycast hits the
								// target under it and not the copy.
								goDuplicate.GetComponent<BoxCollider2D> ().enabled = false;
								goDuplicate.GetComponent<DragGame_Child> ().SetTemp__OrderInLayer ();
								if (goDuplicate.GetComponent<Scene12_Ingredient> ().currentIngreientBaseType == IngredientBaseType.rojok) {
									StoreCurrentRojok (goDuplicate);
								}
							}
						}
					}
				}

				if (this.pressed) {
					Vector2 v2Mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// Follows the pointer by 5 × deltaTime of the gap per frame, about 8% at 60
					// fps, so it trails slightly behind.
					goDuplicate.transform.position = Vector2.Lerp(goDuplicate.transform.position, v2Mouse, Time.deltaTime * 5f);

					if (Input.GetMouseButtonUp(0)){
						this.pressed = false;

						RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

						if (hit2D.collider && hit2D) {
							
							if (hit2D.transform.GetComponent<DragGame_Parent>()) {

							// Compares the original's name, which has no "(Clone)" suffix, with
							// the exact target type string.
							if (currentOrder.currentTargetIngredientType.ToString () == this.hit.name) {

									if (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine != null) {
										StopCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);
									}

									goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine = MoveToCorrectPlace (goDuplicate.transform, hit2D.transform);
									StartCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);
									goDuplicate.transform.parent = hit2D.transform;

									partsLeft--;
									goDuplicate.GetComponent<DragGame_Child> ().placed = true;

									OnDropCorrect (goDuplicate.GetComponent<DragGame_Child>(), hit2D.transform.GetComponent<DragGame_Parent>());
								} else {
									OnDropWrong (this.hit.GetComponent<DragGame_Child>(), hit2D.transform.GetComponent<DragGame_Parent>());
								}

							}
						} 
						// Copies that were not placed, and ingredients flagged
						// isNeedMoveBackAfterTrueMove even after a correct drop, slide back to the
						// original's defaultPosition and are destroyed there.
						if (!goDuplicate.GetComponent<DragGame_Child> ().placed || goDuplicate.GetComponent<Scene12_Ingredient>().isNeedMoveBackAfterTrueMove) {

							this.hit.GetComponent<BoxCollider2D>().enabled = true;

							if (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine != null) {
								StopCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);
							}
							goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine = MoveBack (goDuplicate.transform, this.hit.GetComponent<DragGame_Child>(), true);
							StartCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);

							this.hit = null;
						}
					}
				}
			} else if (partsLeft == 0) {
				game = false;
				OnGameFinished ();
			}
		}
	}

	/// <summary>
	/// This is the tap variant. Only a tap on the object whose name equals the current target type
	/// counts; another item of the same group raises OnDropWrongOnePar. Objects still sliding back
	/// (busyBack) are ignored.
	/// </summary>
	void UpdateEasy() {
		// Tap mode: each accepted tap decrements partsLeft once, and reaching 0 disarms and raises
		// OnGameFinished.
		if (gameEasy) {
			if (partsLeft > 0) {
				if (Input.GetMouseButtonDown(0)){
					RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					this.hit = hit2D.transform;

					if (this.hit) {
						// Game passes the target type string as nameChild, so both tests pass only
						// for an exact name match.
						if (this.hit.name.Contains(nameChild) && currentOrder.currentTargetIngredientType.ToString () == this.hit.name) {
							GameObject goParent = null;
							if (this.hit.GetComponent<DragGame_Child>().busyBack == false) {
								if (this.hit.name.Contains("icecream_")) {
									Lever (currentOrder.currentTargetIngredientType);
								}
								if (nameTarget != string.Empty) {
									goDuplicate = Instantiate (Resources.Load<GameObject> ("Scene12/" + this.hit.name), this.hit.transform.position, Quaternion.identity);
									goDuplicate.GetComponent<BoxCollider2D> ().enabled = false;
									goDuplicate.GetComponent<DragGame_Child> ().SetTemp__OrderInLayer ();

									if (nameTarget.Contains ("FineryPos")) {
										// GetComponentsInChildren includes the rojok itself and
										// keeps the last exact name match; if nothing matches,
										// goParent stays null and the next access throws.
										foreach (Transform ingrTr in currentOrder.currentRojok.GetComponentsInChildren<Transform>()) {
											if (ingrTr.name == nameTarget) {
												goParent = ingrTr.gameObject;
											}
										}

									} else {
										// GameObject.Find returns only active objects.
										goParent = GameObject.Find (nameTarget);
									}

									if (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine != null) {
										StopCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);
									}

									goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine = MoveToCorrectPlace (goDuplicate.transform, goParent.transform);
									StartCoroutine (goDuplicate.GetComponent<DragGame_Child> ().currentCoroutine);
									// Parenting makes the copy move with its target afterwards.
									goDuplicate.transform.parent = goParent.transform;

									goDuplicate.GetComponent<DragGame_Child> ().placed = true;

									if (OnDropCorrectOnePar != null) {
										OnDropCorrectOnePar (goDuplicate.GetComponent<DragGame_Child> ());
									}
								} else {
									if (OnDropCorrectOnePar != null) {
										OnDropCorrectOnePar (this.hit.GetComponent<DragGame_Child> ());
									}
								}

								partsLeft--;

								// In the rojok stage the fresh copy, not the tapped original, is
								// stored as currentRojok.
								if (this.hit.GetComponent<Scene12_Ingredient> ().currentIngreientBaseType == IngredientBaseType.rojok) {
									StoreCurrentRojok (goDuplicate);
								}

							}
						} else if (this.hit.GetComponent<Scene12_Ingredient> () && this.hit.GetComponent<Scene12_Ingredient> ().currentIngreientBaseType == currentOrder.currentIngredientBaseType && OnDropWrongOnePar != null) {
							OnDropWrongOnePar (this.hit.GetComponent<DragGame_Child> ());
						}
					}
				}

			} else if (partsLeft == 0) {
				// Clearing these prevents the next stage from reusing this stage's copy or hit.
				goDuplicate = null;
				this.hit = null;
				gameEasy = false;
				OnGameFinished ();
			}
		}
	}

	/// <summary>
	/// The first call collects every Animator whose name contains "Lever". If none exist, the
	/// search repeats on each call, because the list stays empty.
	/// </summary>
	void Lever(IngredientType _icecreamType) {
		if (mas_AnimLevers.Count == 0) {
			foreach (Animator an in FindObjectsOfType<Animator>()) {
				if (an.name.Contains ("Lever"))
					mas_AnimLevers.Add (an);
			}
		}

		foreach (Animator anLev in mas_AnimLevers) {
			// Plays only the first lever whose name contains the type string.
			if (anLev.name.Contains (_icecreamType.ToString ())) {
				anLev.Play ("Lever");
				break;
			}
		}
	}

	/// <summary>
	/// Eases the object 5 × deltaTime of the remaining gap per frame toward _to, re-reading its
	/// position each frame so it follows a moving target, and runs for at least one frame.
	/// Assigning the Vector2 result sets z to 0. At 60 fps a 1-unit gap shrinks about 8.3% per
	/// frame and drops under 0.005 after roughly 61 frames. Callers that stop it start a
	/// replacement right away, and that replacement clears isInMoveNow when it arrives.
	/// </summary>
	public IEnumerator MoveToCorrectPlace(Transform _from, Transform _to)
	{
		_from.GetComponent<DragGame_Child> ().isInMoveNow = true;

		do {
			_from.position = Vector2.Lerp(_from.position, _to.position, Time.deltaTime * 5f);

			yield return new WaitForEndOfFrame();
		} while (Vector2.Distance (_from.position, _to.position) > 0.005f);

		_from.GetComponent<DragGame_Child> ().isInMoveNow = false;
	}

	/// <summary>
	/// Marks the moving object not placed and busy, eases it to objWithParams.defaultPosition until
	/// it is within 0.05, then restores its sorting order and optionally destroys it.
	/// </summary>
	public IEnumerator MoveBack(Transform _objectToMove, DragGame_Child objWithParams, bool needDestroy)
	{
		_objectToMove.GetComponent<DragGame_Child> ().placed = false;
		_objectToMove.GetComponent<DragGame_Child> ().busyBack = true;
		do {
			_objectToMove.transform.position = Vector2.Lerp(_objectToMove.transform.position, objWithParams.defaultPosition, Time.deltaTime * 5f);

			yield return new WaitForEndOfFrame();
		} while (Vector2.Distance (_objectToMove.transform.position, objWithParams.defaultPosition) > 0.05f);
		_objectToMove.GetComponent<DragGame_Child> ().busyBack = false;

		_objectToMove.GetComponent<DragGame_Child> ().ReturnDefault__OrderInLayer ();


		if (needDestroy) {
			Destroy (_objectToMove.gameObject);
		}
	}

	/// <summary>
	/// Waits for the current move to end before restoring the default sorting order.
	/// </summary>
	IEnumerator SetLayer(DragGame_Child _DragGame_Child) {
		yield return new WaitWhile (() => _DragGame_Child.isInMoveNow);
		_DragGame_Child.ReturnDefault__OrderInLayer ();
		Debug.Log ("Princess was resqued!");
	}

	public delegate void DropCorrect(DragGame_Child element, DragGame_Parent parent);
	public delegate void DropCorrectOnePar(DragGame_Child element);
	public delegate void GameFinished();


	//CLOUD
	public GameObject goCloud;
	public Animator animCloud;
	Transform gocloud_base;
	Transform CloudEntityPos;
	GameObject currentCloudEntity;
	/// <summary>
	/// Replaces any previous picture. If the cloud is inactive at call time, the new picture stays
	/// hidden until CloudTimeToShowEntity, even though the cloud is activated at the end.
	/// </summary>
	public void CloudSetWantedEntity(GameObject _goEntityResource) {
		if (currentCloudEntity) {
			Destroy (currentCloudEntity);
		}
		currentCloudEntity = Instantiate (_goEntityResource, CloudEntityPos.position, Quaternion.identity);
		if (!goCloud.activeInHierarchy) {
			currentCloudEntity.SetActive (false);
		}
		// With its collider off, the picture can't be hit by the tap or drop raycasts.
		currentCloudEntity.GetComponent<BoxCollider2D> ().enabled = false;
		currentCloudEntity.transform.parent = CloudEntityPos;
		// Uniform scale taken from the prefab's own cloudScaleFactor.
		float _scaleFactor = currentCloudEntity.GetComponent<Scene12_Ingredient> ().cloudScaleFactor;
		currentCloudEntity.transform.localScale = new Vector3(_scaleFactor, _scaleFactor, _scaleFactor);

		StaticParams.SetLayer (currentCloudEntity.transform, "Default");
		// Order 61 draws it just above the cloud, which InitLayers set to 60.
		StaticParams.SetOrderInLayer (currentCloudEntity.transform, 61);

		goCloud.SetActive (true);
	}
	public void CloudTimeToShowEntity() {
		currentCloudEntity.SetActive (true);
	}
	public void CloudHide () {
		// Only plays the closing animation state; nothing here deactivates the cloud or the
		// picture.
		animCloud.Play ("cloud_finish");
	}

	/// <summary>
	/// True while any of the four walks; Racoon_papa is not checked.
	/// </summary>
	bool GroupWalkCheck() {
		if (mamaController.WalkCheck() || papaController.WalkCheck() || pepaController.WalkCheck() || georgeController.WalkCheck()) {
			return true;
		}
		return false;
	}
	#endregion
}
