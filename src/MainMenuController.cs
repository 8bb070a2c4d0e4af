/*
 * Runs the main-menu book and its level map. Age buttons store a control setting and open the book
 * into the map state. DevineNextLevel reads PlayerPrefs to mark each level passed, unlocked or
 * locked, and WayPlay then draws each level's path in order. After that, clicking a scene object,
 * or waiting 2 seconds, loads a level. When returning from a level with a photo, SetSceneReturn
 * flies the photo onto its page, and for Scene12 it also starts FinalEffect. The other methods
 * only set a target camera position and size, which LateUpdate eases toward every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using FenveFen;
using System;
using System.Collections.Generic;

public class MainMenuController:MonoBehaviour
{
	/// <summary>
	/// Set in Awake; OnAnimatorEvents reaches BookMiddlePosEvent through it.
	/// </summary>
	public static MainMenuController Instance;
	/// <summary>
	/// When true at Start, the characters stay hidden and SetSceneReturn plays the photo return; it
	/// resets this to false.
	/// </summary>
	public static bool sIsReturnPhotoNeed;
	/// <summary>
	/// Level key used to find "&lt;name&gt;_isPhoto" and "&lt;name&gt;_photoPos"; "Scene12" also
	/// starts FinalEffect. SetSceneReturn clears it to empty after use.
	/// </summary>
	public static string sScenePhotoName;
	/// <summary>
	/// Orthographic size that LateUpdate eases toward: 4.17 with the book closed, 5 on the map.
	/// </summary>
	float cameraTargetScale = 4.17f;
	/// <summary>
	/// When set, any collider clicked on the map counts as a scene, so its name without underscores
	/// must parse as a Scenes value or Enum.Parse throws.
	/// </summary>
	public bool isDebug;
	/// <summary>
	/// Path order for WayPlay, and the set of levels auto-advance checks.
	/// </summary>
	public MenuLevelParams[] mas_levelsSequence;
	private MenuState currentMenuState;
	private Button ButtonAge2;
	private Button ButtonAge5;
	private Animator animBook_Menu;
	private Animator animFoto;
	private GameObject PromoUIBoxAnimated_Right;
	private GameObject LangPanel;
	private GameObject SettingsOverflowHolder;
	private GameObject[] mas_sceneButtons;
	private Camera curCamera;
	private PlayerController pepaController;
	private PlayerController georgeController;
	private PlayerController mamaController;
	private PlayerController papaController;
	/// <summary>
	/// Set by PlayerController's animation-ended event; FinalEffect waits for it.
	/// </summary>
	bool shotdone;
	/// <summary>
	/// Seconds spent on the map since the paths finished; over 2 starts the flagged next level.
	/// </summary>
	float mapTimer;
	/// <summary>
	/// Only ever set to true, at the end of WayPlay.
	/// </summary>
	bool isAllowTimerAfterWay;

	private Vector3 cameraTargetPos;

	public enum MenuState
	{
		none,
		mainMenu,
		map
	}

	[Serializable]
	public class MenuLevelParams
	{
		[HideInInspector]
		public string levelName;
		public GameObject goSceneElement;
		[HideInInspector]
		public SpriteRenderer spriteDefaultPhoto;
		[HideInInspector]
		public MenuWay currentWayToMe;
		public bool isThisLevelPassed;
		public bool isThisNextLevel;
	}

	void Awake()
	{
		Instance = this;

		// Each name must exist in the scene, or GetComponent is called on null and Awake throws.
		pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
		georgeController = GameObject.Find("George").GetComponent<PlayerController>();
		mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
		papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();

		foreach (MenuLevelParams curLevel in mas_levelsSequence)
		{
			// For example "Scene_3" becomes "Scene3". That form is used for the PlayerPrefs keys,
			// the "WayScene3" lookup and the Scenes enum.
			curLevel.levelName = curLevel.goSceneElement.name.Replace("_", string.Empty);
			foreach (Transform curElement in curLevel.goSceneElement.GetComponentsInChildren<Transform>())
			{
				// If several children match, the last one found becomes the photo.
				if (curElement.name.Contains("_photoPos"))
				{
					curLevel.spriteDefaultPhoto = curElement.GetComponent<SpriteRenderer>();
				}
			}

			curLevel.currentWayToMe = Helpers.Find("Way" + curLevel.levelName).GetComponent<MenuWay>();
		}

		// Marks Scene1 as unlocked, so DevineNextLevel always treats the first level as at least
		// available.
		PlayerPrefs.SetInt("Scene1", 1);

		ButtonAge2 = Helpers.Find("ButtonAge2", typeof(Button)) as Button;
		ButtonAge5 = Helpers.Find("ButtonAge5", typeof(Button)) as Button;
		animBook_Menu = GameObject.Find("Book_Menu").GetComponent<Animator>();
		animFoto = Helpers.Find("Foto", typeof(Animator)) as Animator;
		PromoUIBoxAnimated_Right = GameObject.Find("PromoUIBoxAnimated_Right");
		LangPanel = Helpers.Find("LangPanel", typeof(GameObject)) as GameObject;
		SettingsOverflowHolder = GameObject.Find("SettingsOverflowHolder");
		mas_sceneButtons = Helpers.FindAll("Scene_");

		OnAnimatorEvents.OnAnimationEnded += OnAnimatorEvents_OnAnimationEnded;
		curCamera = GetComponent<Camera>();
		// Same position FinalEffect and the S key use for the closed book.
		cameraTargetPos = new Vector3(0, 0.58f, -10);


		PlayerController.OnAnimationEnded += PlayerController_OnAnimationEnded;
	}

	void PlayerController_OnAnimationEnded()
	{
		shotdone = true;
	}

	void OnAnimatorEvents_OnAnimationEnded()
	{
		// Animation-end events outside the map state are ignored.
		if (currentMenuState == MenuState.map)
		{
			Way();
		}
	}

	void Start()
	{
		// Paths are hidden before DevineNextLevel sets flags, and SetSceneReturn may then switch
		// straight to the map.
		InitLayers();

		foreach (MenuLevelParams curLevel in mas_levelsSequence)
		{
			curLevel.currentWayToMe.HidePath();
		}

		currentMenuState = MenuState.mainMenu;

		DefineButtons();
		TurnColliders(false);
		DevineNextLevel();

		StartCoroutine(SetSceneReturn());

		StaticParams.LerpColor(pepaController.gameObject, 100);
		ShowCharsInStart();
	}

	void ShowCharsInStart()
	{
		// Normal entry: the characters are parented to page List_1 so they move with the book
		// animation, and are placed at their way marks.
		if(!sIsReturnPhotoNeed){
			pepaController.animPlayer.applyRootMotion = true;
			pepaController.transform.parent = animBook_Menu.transform.Find("List_1");
			georgeController.transform.parent = animBook_Menu.transform.Find("List_1");
			mamaController.transform.parent = animBook_Menu.transform.Find("List_1");
			papaController.transform.parent = animBook_Menu.transform.Find("List_1");
			pepaController.transform.position = GameObject.Find("Way_Pepa").transform.position;
			georgeController.transform.position = GameObject.Find("Way_George").transform.position;
			mamaController.transform.position = GameObject.Find("Way_mama").transform.position;
			papaController.transform.position = GameObject.Find("Way_papa").transform.position;
			pepaController.WalkStop(WalkDirection.left);
			papaController.WalkStop(WalkDirection.left);
		}else
		{
			pepaController.gameObject.SetActive(false);
			georgeController.gameObject.SetActive(false);
			mamaController.gameObject.SetActive(false);
			papaController.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stages: release and place the characters, lock the buttons, wait 5 s, close the book and
	/// zoom in, wait 2 s, then play the final run. It then waits for shotdone, flashes the splash
	/// for 0.1 s, zooms back and restores the menu UI.
	/// </summary>
	IEnumerator FinalEffect()
	{
		pepaController.animPlayer.applyRootMotion = false;
		pepaController.transform.parent = null;
		georgeController.transform.parent = null;
		mamaController.transform.parent = null;
		papaController.transform.parent = null;

		pepaController.transform.position = new Vector2(-0.49462f, -0.29f);
		georgeController.transform.position = new Vector2(12.77972f, -2.89225f);
		mamaController.transform.position = new Vector2(13.55f, 0.49462f);
		papaController.transform.position = new Vector2(-13.8f, 2.87f);

		ButtonAge2.interactable = false;
		ButtonAge5.interactable = false;

		TurnColliders(false);

		// The photo coroutines started by SetSceneReturn keep running during this wait.
		yield return new WaitForSeconds(5f);
		animBook_Menu.Play("Close_book_menu");
		cameraTargetPos = new Vector3(0f, 0.5799f, -10);
		cameraTargetScale = 4.17f;
		TurnColliders(false);
		HideWay();
		currentMenuState = MenuState.mainMenu;

		cameraTargetPos = new Vector3(-0.4f, 1.28f, -10);
		cameraTargetScale = 2.24f;

		yield return new WaitForSeconds(2f);


		Helpers.Find("PageSideLeft").SetActive(true);
		Helpers.Find("PageSideRight").SetActive(true);
		pepaController.gameObject.SetActive(true);
		georgeController.gameObject.SetActive(true);
		mamaController.gameObject.SetActive(true);
		papaController.gameObject.SetActive(true);
		pepaController.animPlayer.applyRootMotion = false;
		pepaController.animPlayer.Play("peppafinal");
		georgeController.WalkSetWalkAnimType(WalkAnimType.Run);
		mamaController.WalkSetWalkAnimType(WalkAnimType.Run);
		papaController.WalkSetWalkAnimType(WalkAnimType.Run);
		georgeController.animPlayer.SetBool("final", true);
		mamaController.animPlayer.SetBool("final", true);
		papaController.animPlayer.SetBool("final", true);
		georgeController.Walk("Way_George");
		mamaController.Walk("Way_mama");
		papaController.Walk("Way_papa");

		// Blocks until PlayerController_OnAnimationEnded sets shotdone; if that event never fires,
		// the sequence stops here.
		yield return new WaitUntil(()=>shotdone);

		georgeController.animPlayer.enabled = false;
		mamaController.animPlayer.enabled = false;
		papaController.animPlayer.enabled = false;
		GameObject splash = Helpers.Find("SplashPhoto");
		splash.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		splash.SetActive(false);

		cameraTargetScale = 2;
		cameraTargetPos = new Vector3(-0.4f, 0.65f, -10);
		yield return new WaitForSeconds(1f);
		cameraTargetPos = new Vector3(0, 0.58f, -10);
		cameraTargetScale = 5;
		cameraTargetScale = 4.17f;
		Helpers.Find("PageSideLeft").SetActive(false);
		Helpers.Find("PageSideRight").SetActive(false);

		ButtonAge2.interactable = true;
		ButtonAge5.interactable = true;

		pepaController.animPlayer.applyRootMotion = true;
		// Restores the List_1 parenting that ShowCharsInStart sets up.
		pepaController.transform.parent = animBook_Menu.transform.Find("List_1");
		georgeController.transform.parent = animBook_Menu.transform.Find("List_1");
		mamaController.transform.parent = animBook_Menu.transform.Find("List_1");
		papaController.transform.parent = animBook_Menu.transform.Find("List_1");

		LangPanel.SetActive(true);
		PromoUIBoxAnimated_Right.SetActive(true);
		SettingsOverflowHolder.SetActive(true);
	}

	void InitLayers()
	{
		StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.BACK);
		StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.SECOND);
		StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.fOURTH);
		StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);
	}

	/// <summary>
	/// ButtonAge2 stores controlIsHard = 1 and ButtonAge5 stores 0; both then start StartPressed.
	/// </summary>
	void DefineButtons()
	{
		ButtonAge2.onClick.AddListener(() =>
			{
				PlayerPrefs.SetInt("controlIsHard", 1);
				StartCoroutine(StartPressed());
				GameObject.Find("2+").GetComponent<Animator>().Play("AnButtonAgePressed");

				AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, Application.loadedLevelName);

			});

		ButtonAge5.onClick.AddListener(() =>
			{
				PlayerPrefs.SetInt("controlIsHard", 0); 
				StartCoroutine(StartPressed());
				GameObject.Find("5+").GetComponent<Animator>().Play("AnButtonAgePressed");

				AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, Application.loadedLevelName);

			});
	}

	/// <summary>
	/// Paths are not drawn here. They start when the book animation raises
	/// OnAnimatorEvents.OnAnimationEnded while the state is map.
	/// </summary>
	IEnumerator StartPressed()
	{
		ButtonAge2.gameObject.SetActive(false);
		ButtonAge5.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		animBook_Menu.Play("Start_book_menu");
		PromoUIBoxAnimated_Right.SetActive(false);
		currentMenuState = MenuState.map;
		DevineNextLevel();
		cameraTargetPos = new Vector3(0, 0, -10);
		cameraTargetScale = 5;
		LangPanel.SetActive(false);
		PromoUIBoxAnimated_Right.SetActive(false);
		SettingsOverflowHolder.SetActive(false);
	}

	/// <summary>
	/// Brief pulse: the scale grows by 0.1 (1 → 1.1) for 0.1 s, then scales back. The first
	/// coroutine is stopped so the two scalings don't fight.
	/// </summary>
	IEnumerator SelectLevelAnim(Transform _trans)
	{
		Vector3 defTrans = _trans.transform.localScale;
		IEnumerator ie = StaticParams.Scale(_trans.transform, new Vector3(_trans.transform.localScale.x + 0.1f, _trans.transform.localScale.y + 0.1f, defTrans.z));
		StartCoroutine(ie);
		yield return new WaitForSeconds(0.1f);
		StopCoroutine(ie);
		ie = StaticParams.Scale(_trans.transform, defTrans);
		StartCoroutine(ie);
	}

	void Update()
	{
		if (currentMenuState == MenuState.map)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// A zero-direction ray returns the collider under the pointer. Only colliders that
				// DevineNextLevel enabled can be hit.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

				if (hit.transform)
				{
					if (isDebug || hit.transform.name.Contains("Scene_"))
					{

						StartCoroutine(SelectLevelAnim(hit.transform));

						// "Scene_5" is parsed as Scenes.Scene5.
						SceneLoader.Instance.SwitchToScene((Scenes)Enum.Parse(typeof(Scenes), hit.transform.name.Replace("_", string.Empty)), SceneLoader.TransitionMethod.Tween);
					}
				}
			}

			// Auto-advance is skipped once the GameFullyCompleted key exists.
			if (isAllowTimerAfterWay && !PlayerPrefs.HasKey("GameFullyCompleted"))
			{
				mapTimer += Time.deltaTime;
				if (mapTimer > 2)
				{
					
					foreach (MenuLevelParams curLevel in mas_levelsSequence)
					{
						if (curLevel.isThisNextLevel)
						{
							Debug.Log ("mas_levelsSequence[i].levelName");
							StartCoroutine(SelectLevelAnim(curLevel.goSceneElement.transform));
							SceneLoader.Instance.SwitchToScene((Scenes)Enum.Parse(typeof(Scenes), curLevel.levelName));

							// Resetting the timer means that, if the scene has not changed yet,
							// the switch is retried after another 2 s.
							mapTimer = 0;
						}
					}
				}
			}
		}

		// Closes the book from any state.
		if (Input.GetKeyDown(KeyCode.S))
		{
			animBook_Menu.Play("Close_book_menu");
			cameraTargetPos = new Vector3(0f, 0.5799f, -10);
			cameraTargetScale = 4.17f;
			TurnColliders(false);
			HideWay();
			currentMenuState = MenuState.mainMenu;
		}
	}

	void LateUpdate()
	{
		// Each frame covers a fraction 2 × deltaTime of the remaining gap; at 60 fps that is about
		// 3.3%, so the target is approached smoothly. Running in LateUpdate picks up targets set
		// in Update the same frame.
		curCamera.orthographicSize = Mathf.Lerp(curCamera.orthographicSize, cameraTargetScale, Time.deltaTime * 2f);
		curCamera.transform.position = Vector3.Lerp(curCamera.transform.position, cameraTargetPos, Time.deltaTime * 2f);
	}

	/// <summary>
	/// Acts only on the objects found by "Scene_" in Awake; ones without a BoxCollider2D are
	/// skipped. DevineNextLevel can enable them again afterwards.
	/// </summary>
	void TurnColliders(bool state)
	{
		foreach (GameObject curScene in mas_sceneButtons)
		{
			if (curScene.GetComponent<BoxCollider2D>())
			{
				curScene.GetComponent<BoxCollider2D>().enabled = state;
			}
		}
	}

	IEnumerator SetSceneReturn()
	{
		if (sIsReturnPhotoNeed)
		{
			cameraTargetPos = new Vector3(0, 0, -10);
			cameraTargetScale = 5;
			TurnColliders(false);
			LangPanel.SetActive(false);
			PromoUIBoxAnimated_Right.SetActive(false);
			animFoto.gameObject.SetActive(true);
			animFoto.Play("PhotoEnd");
			animBook_Menu.Play("BookOpenedIdle");
			// The photo is drawn at sorting order 200, above the book, then dropped to 100 before
			// it flies to "<name>_photoPos".
			Transform fromTransform = Helpers.Find(sScenePhotoName + "_isPhoto").transform;
			fromTransform.gameObject.SetActive(true);
			StaticParams.SetOrderInLayer(fromTransform, 200);
			Way();

			yield return new WaitForSeconds(2);
			Transform toTransform = Helpers.Find(sScenePhotoName + "_photoPos").transform;
			StaticParams.SetOrderInLayer(fromTransform, 100);
			// Rotation, movement and scaling run at the same time, and the photo is hidden after 5
			// s.
			StartCoroutine(StaticParams.Rotate(fromTransform, toTransform));
			StartCoroutine(StaticParams.MoveToCorrectPlace(fromTransform, toTransform, 10));
			StartCoroutine(StaticParams.Scale(fromTransform,new Vector3(1f,1f,1f), 8));
			StartCoroutine(DisablePhoto(5, fromTransform.gameObject));
			sIsReturnPhotoNeed = false;
			Debug.Log("sScenePhotoName " + sScenePhotoName);
			if (sScenePhotoName == "Scene12")
				StartCoroutine(FinalEffect());
			DevineNextLevel();
			currentMenuState = MenuState.map;
			// Runs after DevineNextLevel has enabled colliders, so the map can't be clicked during
			// the final.
			if (sScenePhotoName == "Scene12")
				TurnColliders(false);
			sScenePhotoName = string.Empty;
		}
		yield return null;
	}

	IEnumerator DisablePhoto(float _del, GameObject _go)
	{
		yield return new WaitForSeconds(_del);
		_go.SetActive(false);
	}

	/// <summary>
	/// Passed levels get full alpha and the passed flag; unlocked ones get alpha 50 of 255 and the
	/// next flag; all others get their collider disabled. Missing keys read as 0, so Scene1 without
	/// "Scene1_passed" becomes the next level. Flags are only ever set to true here.
	/// </summary>
	void DevineNextLevel()
	{
		for (int i = 0; i < mas_levelsSequence.Length; i++)
		{
			if (PlayerPrefs.GetInt(mas_levelsSequence[i].levelName + "_passed") == 1)
			{
				mas_levelsSequence[i].spriteDefaultPhoto.color = new Color32(255, 255, 255, 255);
				mas_levelsSequence[i].isThisLevelPassed = true;
				mas_levelsSequence[i].goSceneElement.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
				if (PlayerPrefs.GetInt(mas_levelsSequence[i].levelName) == 1)
			{
				mas_levelsSequence[i].spriteDefaultPhoto.color = new Color32(255, 255, 255, 50);
				mas_levelsSequence[i].isThisNextLevel = true;
				mas_levelsSequence[i].goSceneElement.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				mas_levelsSequence[i].goSceneElement.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	/// <summary>
	/// True when the level is passed or unlocked.
	/// </summary>
	bool isLevelAllowedToUse(string _levelName)
	{
		if (PlayerPrefs.GetInt(_levelName + "_passed") == 1 ||
			PlayerPrefs.GetInt(_levelName) == 1)
				return true;
		return false;
	}

	/// <summary>
	/// Kept so that Way and HideWay can stop a drawing already in progress.
	/// </summary>
	IEnumerator ieWayPlay;
	/// <summary>
	/// Restarts path drawing. Once the paths are shown, WayPlay arms the auto-advance timer in Update.
	/// </summary>
	void Way()
	{
		// Any exception while restarting is caught and dropped.
		try
		{
			if (ieWayPlay != null)
				StopCoroutine(ieWayPlay);
			ieWayPlay = WayPlay();
			if (ieWayPlay != null)
				StartCoroutine(ieWayPlay);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Paths are drawn one at a time, in array order, each waiting until the previous one finishes.
	/// Passed levels reveal a step every 0.1 s and the next level every 0.3 s; locked levels are
	/// skipped.
	/// </summary>
	IEnumerator WayPlay()
	{
		foreach (MenuLevelParams curLevel in mas_levelsSequence)
		{
			if (curLevel.isThisLevelPassed)
			{
				curLevel.currentWayToMe.ShowPath(0.1f);
				while (curLevel.currentWayToMe.isUnlockingNow)
				{
					yield return new WaitForEndOfFrame();
				}
			}
			else if (curLevel.isThisNextLevel)
			{
				curLevel.currentWayToMe.ShowPath(0.3f);
				while (curLevel.currentWayToMe.isUnlockingNow)
				{
					yield return new WaitForEndOfFrame();
				}
			}
		}
		isAllowTimerAfterWay = true;
	}

	void HideWay()
	{
		// Stops the drawing so hidden steps are not turned back on.
		if (ieWayPlay != null)
			StopCoroutine(ieWayPlay);
		foreach (MenuLevelParams curLevel in mas_levelsSequence)
		{
			curLevel.currentWayToMe.HidePath();
		}
	}

	/// <summary>
	/// True if any of the four characters' WalkCheck reports true.
	/// </summary>
	bool GroupWalkCheck()
	{
		if (mamaController.WalkCheck() ||
			papaController.WalkCheck() ||
			pepaController.WalkCheck() ||
			georgeController.WalkCheck()
		)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Reached through the book animation event MainMenuBookPageMiddlePos in OnAnimatorEvents.
	/// </summary>
	public void BookMiddlePosEvent()
	{
		pepaController.gameObject.SetActive(false);
		georgeController.gameObject.SetActive(false);
		mamaController.gameObject.SetActive(false);
		papaController.gameObject.SetActive(false);
	}
}
