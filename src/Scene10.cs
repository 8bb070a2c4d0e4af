/*
 * Runs a springboard diving contest in which four characters take turns running to a board,
 * rising, doing swipe-triggered tricks in the air, falling into water, and finally standing on a
 * podium ranked by points. Process drives the turns and waits on bIsInFlyNow, which JumpGame holds
 * true for one whole jump. During the jump, Update reads swipes through DirectionAngleInput and
 * DoTrick, and watches the animator state to tell when a trick ends. LateUpdate moves this object,
 * used as the camera, toward currentCharacter, which JumpGame must set before currentGameType
 * leaves none.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Scene10 : MonoBehaviour
{
	private PlayerController pepaController;
	private PlayerController georgeController;
	private PlayerController mamaController;
	private PlayerController papaController;
	/// <summary>
	/// Turned on by JumpGame once the rise starts and off when the character passes trPointDive;
	/// Update ignores all input while it is false.
	/// </summary>
	private bool bIsSwipeEnabled;

	public List<TrickDescription> list_Tricks = new List<TrickDescription>();

	/// <summary>
	/// Set true by JumpGame before its first yield and false after the post-fall phrase; Process
	/// polls it to run turns one after another.
	/// </summary>
	private bool bIsInFlyNow;
	public List<GameObject> list_Splashes = new List<GameObject>();
	/// <summary>
	/// Multiplied by jumpKoef only for the logged height in JumpGame; the rise target itself is
	/// fixed at y 150.
	/// </summary>
	public float heightStep = 10;
	/// <summary>
	/// Scales the rise lerp in JumpGame and both camera moves in LateUpdate.
	/// </summary>
	public float flySpeed = 5;
	private Transform tJoyBase, tJoyPoint, tTrampPointToJump, tTrampPointToAnimTramp,
	trSplashPoint, trPointDive;
	Vector2 vJoyStartPos;
	TextMesh TextPoints;
	PlayerController currentCharacter;
	Animator animTramplin;
	/// <summary>
	/// True when the stored preference is 0, which includes the case where the key was never saved,
	/// since GetInt then returns 0.
	/// </summary>
	bool controlIsHard;
	private bool isTutorialNeed;
	private Transform trTutorialPoint;
	public Sprite spritePlayButton;
	public GameObject sourceSeaTop;
	GameObject goSourceText;
	Animator animTaskRaw;
	Button ButtonPauseTutorial;
	/// <summary>
	/// The direction the task arrow asks for; DoTrick awards points only when the swipe matches it.
	/// </summary>
	SwipeDirection targetSwipeDirection;
	/// <summary>
	/// Set by SwipeRawDone; Update draws a new target direction only after a trick that was begun
	/// with a matching swipe has finished.
	/// </summary>
	bool isCorrectSwipe = false;
	int trickCounter = 0;
	private Scene10_GameType currentGameType;
	float jumpKoef = 1;

	Animator animCurrentPlayer;
	/// <summary>
	/// currentTrick is the trick whose animation is playing, and DoTrick ignores swipes while it is
	/// set. queueTrick is played next if it is set when the current trick ends.
	/// </summary>
	TrickDescription currentTrick, queueTrick;
	/// <summary>
	/// Becomes true once the animator has entered the trick's state, so that leaving the state can
	/// be read as the trick having finished.
	/// </summary>
	bool animBeenStarted;

	private void Awake()
	{
		pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
		georgeController = GameObject.Find("George").GetComponent<PlayerController>();
		mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
		papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();

		TextPoints = Helpers.Find("TextPoints", typeof(TextMesh)) as TextMesh;
		tJoyBase = GameObject.Find("JoyBase_").transform;
		tJoyPoint = GameObject.Find("JoyPoint_").transform;
		tTrampPointToJump = GameObject.Find("TrampPointToJump").transform;
		tTrampPointToAnimTramp = GameObject.Find("TrampPointToAnimTramp").transform;
		trSplashPoint = GameObject.Find("SplashPoint").transform;
		trPointDive = GameObject.Find("PointDive").transform;
		trTutorialPoint = GameObject.Find("TutorialPoint").transform;

		goSourceText = Resources.Load<GameObject>("Scene10/TextPoints");

		animTramplin = GameObject.Find("Doska").GetComponent<Animator>();
		animTaskRaw = GameObject.Find("TaskRaw").GetComponent<Animator>();
		ButtonPauseTutorial = Helpers.Find("ButtonPauseTutorial", typeof(Button)) as Button;

		foreach (TrickDescription item in list_Tricks)
		{
			// Int Range excludes the upper bound, so each trick is worth 10 to 19 points for this
			// scene run.
			item.trickPoints = UnityEngine.Random.Range(10, 20);
		}
	}
	void Start()
	{
		// The lower water layer renders at order 1 and every other water layer at 100, so
		// characters can be drawn between them.
		foreach (GameObject item in Helpers.FindAll("Water 2D Material"))
		{
			if (item.name == "Water 2D Material (Lower)")
				item.GetComponent<Renderer>().sortingOrder = 1;
			else
				item.GetComponent<Renderer>().sortingOrder = 100;
		}
		controlIsHard = PlayerPrefs.GetInt("controlIsHard") == 0 ? true : false;
		StartCoroutine(Process());
		InitLayers();

		// The tutorial button ends the pause set up by Tutorial: clearing isTutorialNeed releases
		// the WaitWhile in JumpGame, and the walk to TrampPointToJump restarts because Tutorial
		// stopped it.
		ButtonPauseTutorial.onClick.AddListener(() =>
		{
			isTutorialNeed = false;
			currentCharacter.Walk("TrampPointToJump");

			var fingerAnimator = GameObject.Find("Finger").GetComponent<Animator>();
			fingerAnimator.Stop();
			fingerAnimator.gameObject.SetActive(false);
			ButtonPauseTutorial.gameObject.SetActive(false);
		});

		papaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true);
		pepaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true);
		mamaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true);
		georgeController.GetComponent<EntityPlayer>().LoadPlayerEntity(true);
	}
	void InitLayers()
	{
		StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.BACK);
		StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.fOURTH);
		StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.SECOND);
		StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);

		// Every TextMesh is moved to the UI sorting layer so the point labels draw above the
		// scene.
		foreach (TextMesh item in FindObjectsOfType<TextMesh>())
		{
			var itemRender = item.GetComponent<Renderer>();
			itemRender.sortingLayerName = "UI";
		}
	}
	// Update is called once per frame
	void Update()
	{
		// While a trick is playing, its end is found by polling layer 0 of the animator. The state
		// must first match trickName and then stop matching. Kulbits -1 returns the animator to no
		// trick.
		if (bIsSwipeEnabled)
		{
			DirectionAngleInput();
			if (currentTrick != null)
			{
				if (animCurrentPlayer.GetCurrentAnimatorStateInfo(0).IsName(currentTrick.trickName))
				{
					animBeenStarted = true;
				}
				if (animBeenStarted)
				{
					if (!animCurrentPlayer.GetCurrentAnimatorStateInfo(0).IsName(currentTrick.trickName))
					{
						if (queueTrick == null)
						{
							currentTrick = null;
							animBeenStarted = false;
							animCurrentPlayer.SetInteger("Kulbits", -1);
						}
						else
						{
							currentTrick = queueTrick;
							queueTrick = null;
							animBeenStarted = false;
							animCurrentPlayer.SetInteger("Kulbits", currentTrick.id);
						}
						// A new target arrow is shown only after a matched trick has ended, so one
						// correct swipe scores once per arrow.
						if (isCorrectSwipe)
							SetTargetSwipeDirection();
					}
				}
			}
		}
	}
	void LateUpdate()
	{
		// While falling, the camera moves twice per frame. With flySpeed 5 the MoveTowards step is
		// 1500 × deltaTime (25 units at 60 fps), so it nearly snaps to the character, and the lerp
		// below then closes the rest. z is kept so the camera keeps its depth.
		if (currentGameType == Scene10_GameType.down)
		{
			Vector2 pos = Vector2.MoveTowards(transform.position, new Vector2(currentCharacter.transform.position.x, currentCharacter.transform.position.y),
			  Time.deltaTime * flySpeed * 300);
			transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		}
		// With flySpeed 5 the lerp factor is 20 × deltaTime, about 0.33 per frame at 60 fps.
		if (currentGameType == Scene10_GameType.run || currentGameType == Scene10_GameType.afterFall || currentGameType == Scene10_GameType.down)
		{
			Vector2 pos = Vector2.Lerp(transform.position, currentCharacter.transform.position,
					Time.deltaTime * flySpeed * 4);
			transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		}
	}

	IEnumerator Process()
	{
		yield return new WaitForSeconds(1.2f);
		while (pepaController.TalkDelayed("hp-66", true)) yield return new WaitForEndOfFrame();

		isTutorialNeed = true;
		// StartCoroutine runs JumpGame up to its first yield, which comes after bIsInFlyNow is set
		// true, so the wait loop below cannot pass straight through.
		StartCoroutine(JumpGame(mamaController));
		while (bIsInFlyNow) yield return new WaitForEndOfFrame();

		while (pepaController.TalkDelayed("hp-71", true)) yield return new WaitForEndOfFrame();

		StartCoroutine(JumpGame(papaController));
		while (bIsInFlyNow) yield return new WaitForEndOfFrame();

		while (pepaController.TalkDelayed("hp-71", true)) yield return new WaitForEndOfFrame();

		StartCoroutine(JumpGame(georgeController));
		while (bIsInFlyNow) yield return new WaitForEndOfFrame();

		while (pepaController.TalkDelayed("hp-71", true)) yield return new WaitForEndOfFrame();

		StartCoroutine(JumpGame(pepaController));
		while (bIsInFlyNow) yield return new WaitForEndOfFrame();

		// Each character is still parented to the physics holder built in JumpGame; detaching it
		// lets the podium placement below move the character itself.
		pepaController.transform.parent = null;
		mamaController.transform.parent = null;
		papaController.transform.parent = null;
		georgeController.transform.parent = null;

		pepaController.animPlayer.Play("idle");
		mamaController.animPlayer.Play("idle");
		papaController.animPlayer.Play("idle");
		georgeController.animPlayer.Play("idle");

		Helpers.Find("PedistalBase").SetActive(true);

		// The podium code indexes 0 to 3, so at least four PlayerController objects must exist;
		// only the top four are placed.
		List<PlayerController> all_Players = new List<PlayerController>();
		foreach (var item in FindObjectsOfType<PlayerController>())
			all_Players.Add(item);

		all_Players.Sort(
		  delegate (PlayerController us1, PlayerController us2)
		  {
			  // The order is reversed to sort descending, so index 0 holds the highest score; on a
			  // tie Pepa goes first.
			  int byPoints = us2.points.CompareTo(us1.points);
			  return byPoints != 0 ? byPoints : (us2 == pepaController).CompareTo(us1 == pepaController);
		  });

		all_Players[0].transform.position = GameObject.Find("PedistalPos_1").transform.position;
		all_Players[1].transform.position = GameObject.Find("PedistalPos_2").transform.position;
		all_Players[2].transform.position = GameObject.Find("PedistalPos_3").transform.position;
		all_Players[3].transform.position = GameObject.Find("PedistalPos_4").transform.position;

		pepaController.WalkStop(WalkDirection.left);
		georgeController.WalkStop(WalkDirection.left);

		pepaController.animPlayer.SetBool("IdleTalking", false);
		mamaController.animPlayer.SetBool("IdleTalking", false);
		papaController.animPlayer.SetBool("IdleTalking", false);
		georgeController.animPlayer.SetBool("IdleTalking", false);


		transform.position = GameObject.Find("Pos_Cam").transform.position;

		var go = GameObject.Find("TextPoints_1");
		go.GetComponent<TextMesh>().text = ((int)all_Players[0].points).ToString();
		go.GetComponent<Renderer>().sortingOrder = 10;
		go = GameObject.Find("TextPoints_2");
		go.GetComponent<TextMesh>().text = ((int)all_Players[1].points).ToString();
		go.GetComponent<Renderer>().sortingOrder = 10;
		go = GameObject.Find("TextPoints_3");
		go.GetComponent<TextMesh>().text = ((int)all_Players[2].points).ToString();
		go.GetComponent<Renderer>().sortingOrder = 10;
		go = GameObject.Find("TextPoints_4");
		go.GetComponent<TextMesh>().text = ((int)all_Players[3].points).ToString();
		go.GetComponent<Renderer>().sortingOrder = 10;

		// The winner is the one on the top step, so on a tie Pepa wins.
		PlayerController winner = all_Players[0];

		yield return new WaitForSeconds(2.0f);

		while (pepaController.TalkDelayed("hp-72", true)) yield return new WaitForEndOfFrame();

		while (pepaController.TalkDelayed(GetPhraseWinnerName(winner), true)) yield return new WaitForEndOfFrame();

		winner.animPlayer.Play("joy");

		yield return new WaitForSeconds(1.5f);

		// Each JoyEffect waits its own random delay, so the four celebrations start out of step.
		StartCoroutine(JoyEffect(papaController));
		StartCoroutine(JoyEffect(pepaController));
		StartCoroutine(JoyEffect(mamaController));
		StartCoroutine(JoyEffect(georgeController));

		StaticParams.PushEffectFireworks();

		Debug.Log("--- END ---");

		yield return new WaitForSeconds(2.5f);

		yield return new WaitForSeconds(0.3f);

		StartCoroutine(StaticParams.Photo("Scene9", "Scene11ValleyBall"));
		yield break;
	}
	IEnumerator JoyEffect(PlayerController _pc)
	{
		// Float Range picks a delay between 0.01 and 0.5 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.RandomRange(0.01f, 0.5f));
		_pc.animPlayer.SetBool("joy", true);
	}
	string GetPhraseWinnerName(PlayerController _pc)
	{
		switch (_pc.playerType)
		{
			case PlayerType.pEpa:
				return "hp-77";
			case PlayerType.george:
				return "hp-76";
			case PlayerType.mama:
				return "hp-75";
			case PlayerType.pApa:
				return "hp-74";
			case PlayerType.other:
				break;
			default:
				break;
		}
		return string.Empty;
	}
	/// <summary>
	/// One full turn: run to the board, rise to a fixed height, take swipe tricks, fall under a
	/// Rigidbody2D, move to the character's resting spot, then say a line. The run, up, down,
	/// afterFall and none phases are published in currentGameType for LateUpdate.
	/// </summary>
	IEnumerator JumpGame(PlayerController _PlayerController)
	{
		// Per-turn state is reset here because these fields are shared by all four turns.
		trickCounter = 0;
		jumpKoef = 1;
		RefreshTextPoints(0);
		currentCharacter = _PlayerController;
		bIsInFlyNow = true;
		currentGameType = Scene10_GameType.run;
		_PlayerController.WalkSetWalkAnimType(WalkAnimType.Run);
		_PlayerController.Walk("TrampPointToJump");
		StartCoroutine(Tramplin(_PlayerController));
		Transform shoutPoint = GameObject.Find("Shout_" + _PlayerController.name).transform;
		bool isShout = false;

		// The shout fires once, when the runner first passes the x of Shout_<name>.
		while (_PlayerController.WalkCheck())
		{
			if (_PlayerController.transform.position.x > shoutPoint.position.x && !isShout)
			{
				isShout = true;
				Shout(_PlayerController);
				_PlayerController.SimulateIdleTalking(true);
			}
			// isTutorialNeed is true only from the first turn until the tutorial button is
			// pressed, so only the first runner can stop here.
			if (isTutorialNeed && Vector2.Distance(_PlayerController.transform.position, trTutorialPoint.position) < 1.0f)
			{
				StartCoroutine(Tutorial(_PlayerController));
				yield return new WaitWhile(() => { return isTutorialNeed; });
			}
			yield return new WaitForEndOfFrame();
		}

		Debug.Log("1");

		Debug.Log("2");

		yield return new WaitForEndOfFrame();

		Debug.Log("3");

		Debug.Log("4");
		
		animCurrentPlayer = _PlayerController.GetComponent<Animator>();
		bIsSwipeEnabled = true;
		currentTrick = null;
		queueTrick = null;
		currentGameType = Scene10_GameType.up;
		float defaultPlayerHeight = _PlayerController.transform.position.y;
		// The y from heightStep is replaced with 150 on the next lines, so the rise always aims
		// for x + 10, y 150.
		Vector2 targetHeight = new Vector2(_PlayerController.transform.position.x + 10, defaultPlayerHeight + (heightStep * jumpKoef));
		float nextCheckPointHeight = defaultPlayerHeight + heightStep;
		Debug.Log("targetHeight  " + targetHeight.y + "  nextCheckPointHeight " + nextCheckPointHeight);
		targetHeight = new Vector2(targetHeight.x, 150);

		SetTargetSwipeDirection();

		StartCoroutine(DoRandomHelperTrick());
		animCurrentPlayer.SetInteger("flyState", 1);
		// Lerp only approaches the target, so the loop stops 1 unit short of 150 rather than
		// waiting to reach it.
		do
		{
			yield return new WaitForEndOfFrame();
			RefreshTextPoints(_PlayerController.points);
			_PlayerController.transform.position = Vector2.Lerp(_PlayerController.transform.position, targetHeight, Time.deltaTime * flySpeed);
			Vector2 camPos = Vector2.Lerp(transform.position, currentCharacter.transform.position,
				Time.deltaTime * flySpeed * 150);
			transform.position = new Vector3(camPos.x, camPos.y, transform.position.z);
		} while (_PlayerController.transform.position.y < targetHeight.y - 1);
		animCurrentPlayer.SetInteger("flyState", 3);
		animCurrentPlayer.Play("top");
		yield return new WaitForEndOfFrame();
		animCurrentPlayer.SetInteger("flyState", 2);
		_PlayerController.SimulateIdleTalking(false);
		Debug.Log("TOP REACHED");
		float speed = 0;
		currentGameType = Scene10_GameType.down;
		// HERE IS FALLING
		GameObject playerHolder = new GameObject();
		playerHolder.AddComponent<Rigidbody2D>();
		playerHolder.AddComponent<BoxCollider2D>();
		playerHolder.transform.position = _PlayerController.transform.position;
		playerHolder.GetComponent<Rigidbody2D>().useAutoMass = true;
		_PlayerController.transform.parent = playerHolder.transform;
		do
		{
			// Once below trPointDive, swipes and the character's collider are turned off, so
			// neither swipes nor taps can start a trick during the dive. This repeats every frame
			// below that point.
			if (_PlayerController.transform.position.y <= trPointDive.position.y)
			{
				HideResetRawTask();
				animCurrentPlayer.SetInteger("Kulbits", -2);
				bIsSwipeEnabled = false;
				_PlayerController.GetComponent<BoxCollider2D>().enabled = false;
			}
			speed += Time.deltaTime / 4;

			RefreshTextPoints(_PlayerController.points);
			yield return new WaitForEndOfFrame();
		} while (_PlayerController.transform.position.y > defaultPlayerHeight - 5);
		yield return new WaitForSeconds(1.0f);
		_PlayerController.StopTalking();
		// Int Range gives 1 or 2 here, and 4 or 5 further down.
		animCurrentPlayer.SetInteger("Kulbits", UnityEngine.Random.RandomRange(1, 3));
		yield return new WaitForSeconds(1.0f);
		Debug.Log("BOTTOM REACHED");
		currentGameType = Scene10_GameType.afterFall;
		yield return new WaitForSeconds(2.5f);
		Transform toTr = GameObject.Find("AfterFall_" + _PlayerController.playerType.ToString()).transform;
		do
		{
			// The body is made kinematic so gravity does not fight the MoveTowards step of 5 units
			// per second toward AfterFall_<playerType>.
			playerHolder.GetComponent<Rigidbody2D>().isKinematic = true;
			playerHolder.transform.position = Vector2.MoveTowards(playerHolder.transform.position, toTr.position, Time.deltaTime * 5);
			yield return new WaitForEndOfFrame();
			Debug.Log(Vector2.Distance(playerHolder.transform.position, toTr.position));
		} while (Vector2.Distance(playerHolder.transform.position, toTr.position) > 0.15f);
		_PlayerController.animPlayer.SetInteger("Kulbits", UnityEngine.Random.RandomRange(4, 6));
		playerHolder.GetComponent<Rigidbody2D>().isKinematic = false;

		// Waits until the character's after-fall line ends before handing control back to Process.
		yield return new WaitWhile(() => { return _PlayerController.TalkDelayed(PhraseAfterFall(_PlayerController), true); });

		bIsInFlyNow = false;
		TextPoints.text = string.Empty;
		currentGameType = Scene10_GameType.none;
	}

	/// <summary>
	/// Moves the holder at 5 units per second to the object named _to. It stops within 0.005 and
	/// then sets Kulbits to 4 or 5.
	/// </summary>
	IEnumerator SwimAway(PlayerController _pc, GameObject _holder, string _to)
	{
		Transform toTr = GameObject.Find(_to).transform;
		do
		{
			_holder.transform.position = Vector2.MoveTowards(_holder.transform.position, toTr.position, Time.deltaTime * 5);
			yield return new WaitForEndOfFrame();
		} while (Vector2.Distance(_holder.transform.position, toTr.position) > 0.005f);
		_pc.animPlayer.SetInteger("Kulbits", UnityEngine.Random.RandomRange(4, 6));
	}

	void RefreshTextPoints(float _points)
	{
		TextPoints.text = ((int)_points).ToString();
	}
	void TextEffect()
	{
		TextPoints.GetComponent<Animator>().Play("TextBloom");
	}

	/// <summary>
	/// Starts the board animation and the start_jump clip once the runner passes the x of
	/// tTrampPointToAnimTramp.
	/// </summary>
	IEnumerator Tramplin(PlayerController _pc)
	{
		while (_pc.transform.position.x < tTrampPointToAnimTramp.position.x)
			yield return new WaitForEndOfFrame();
		animTramplin.Play("tramplin");
		_pc.animPlayer.Play("start_jump");
		Debug.Log("11");
		yield return new WaitForSeconds(0.1f);
		Debug.Log("22");
		ShoutEnd(_pc);
	}
	void Shout(PlayerController _pc)
	{
		switch (_pc.playerType)
		{
			case PlayerType.pEpa:
				_pc.TalkDelayed("hp-118");
				break;
			case PlayerType.george:
				_pc.TalkDelayed("mk-1");
				break;
			case PlayerType.mama:
				_pc.TalkDelayed("mh-2");
				break;
			case PlayerType.pApa:
				_pc.TalkDelayed("m-7");
				break;
			case PlayerType.other:
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// After 3 seconds in the air, plays the right trick on the player's behalf, but only when the
	/// stored preference is 1, which means controlIsHard is false.
	/// </summary>
	IEnumerator DoRandomHelperTrick()
	{
		yield return new WaitForSeconds(3.0f);
		if (PlayerPrefs.GetInt("controlIsHard") == 1)
		{
			Right();
		}
	}
	void ShoutEnd(PlayerController _pc)
	{
		switch (_pc.playerType)
		{
			case PlayerType.pEpa:
				break;
			case PlayerType.george:
				break;
			case PlayerType.mama:
				break;
			case PlayerType.pApa:
				break;
			case PlayerType.other:
				break;
			default:
				break;
		}
	}
	IEnumerator RunShout(PlayerController _pc)
	{
		while (_pc.WalkCheck()) yield return new WaitForEndOfFrame();
	}
	TrickDescription GetRandomTrick()
	{
		// Int Range excludes Count, so any index of the list can come out; an empty list would
		// make the index invalid.
		return list_Tricks[UnityEngine.Random.Range(0, list_Tricks.Count)];
	}
	/// <summary>
	/// list_Splashes needs five entries: index 0 for a dive without a swipe, then 1 to 4 by
	/// character. Each splash is destroyed after 5 seconds.
	/// </summary>
	void DropSplash(PlayerController _pc, bool _swipeDone)
	{
		if (!_swipeDone)
		{
			GameObject.Destroy(Instantiate(list_Splashes[0], trSplashPoint.position, Quaternion.identity), 5);
			return;
		}
		switch (_pc.playerType)
		{
			case PlayerType.pEpa:
				GameObject.Destroy(Instantiate(list_Splashes[2], trSplashPoint.position, Quaternion.identity), 5);
				break;
			case PlayerType.george:
				GameObject.Destroy(Instantiate(list_Splashes[1], trSplashPoint.position, Quaternion.identity), 5);
				break;
			case PlayerType.mama:
				GameObject.Destroy(Instantiate(list_Splashes[3], trSplashPoint.position, Quaternion.identity), 5);
				break;
			case PlayerType.pApa:
				GameObject.Destroy(Instantiate(list_Splashes[4], trSplashPoint.position, Quaternion.identity), 5);
				break;
			case PlayerType.other:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Shows the button but keeps it unclickable until Pepa's first tutorial line finishes, then
	/// swaps in the play sprite. The pause ends only when the button listener clears
	/// isTutorialNeed.
	/// </summary>
	IEnumerator Tutorial(PlayerController _pc)
	{
		ButtonPauseTutorial.gameObject.SetActive(true);
		ButtonPauseTutorial.interactable = false;
		_pc.WalkStop();
		_pc.StopTalking();
		yield return new WaitForEndOfFrame();
		GameObject.Find("Finger").GetComponent<Animator>().Play("Finger");


		yield return new WaitWhile(() => { return pepaController.TalkDelayed("hp-114"); });
		yield return new WaitForEndOfFrame();

		ButtonPauseTutorial.interactable = true;
		ButtonPauseTutorial.GetComponent<Image>().sprite = spritePlayButton;

		yield return new WaitWhile(() => { return pepaController.TalkDelayed("hp-115"); });
	}


	/// <summary>
	/// Screen position where the current press began, and whether that press can still produce a
	/// swipe or a tap.
	/// </summary>
	private Vector2 currentPos;
	bool activeInput;


	/// <summary>
	/// A drag counts once one axis moves more than 20 pixels. Horizontal drags are checked first
	/// and then sorted by angle. The angle comes from atan, so it loses the quadrant, and a
	/// left-and-up drag such as (-30, +40) gives about -53°, which is why the left branch maps
	/// negative angles to Up. After a swipe, activeInput is cleared so one press gives one trick.
	/// </summary>
	void DirectionAngleInput()
	{


		if (Input.GetMouseButtonDown(0))
		{
			currentPos = Input.mousePosition;
			activeInput = true;

		}
		if (Input.GetMouseButton(0) && activeInput)
		{
			float angle = GetAngle(currentPos, Input.mousePosition);

			if (Input.mousePosition.x - currentPos.x > 20)
			{
				if (angle < 45 && angle > -45)
				{
					Right();
					activeInput = false;
				}
				else if (angle >= 45)
				{
					Up();
					activeInput = false;
				}
				else if (angle <= -45)
				{
					Down();
					activeInput = false;
				}
			}
			else if (Input.mousePosition.x - currentPos.x < -20)
			{
				if (angle < 45 && angle > -45)
				{
					Left();
					activeInput = false;
				}
				else if (angle >= 45)
				{
					Down();
					activeInput = false;
				}
				else if (angle <= -45)
				{
					Up();
					activeInput = false;
				}
			}
			else
			{
				if (Input.mousePosition.y - currentPos.y > 20)
				{
					if (Input.mousePosition.x - currentPos.x >= 0)
					{
						if (angle > 45 && angle <= 90)
						{
							Up();
							activeInput = false;

						}
						else if (angle <= 45 && angle >= -45)
						{
							Right();
							activeInput = false;
						}
					}
					else if (Input.mousePosition.x - currentPos.x < 0)
					{
						if (angle < -45 && angle >= -90)
						{
							Up();
							activeInput = false;
						}
						else if (angle >= -45)
						{
							Left();
							activeInput = false;
						}
					}
				}

				else if (Input.mousePosition.y - currentPos.y < -20)
				{
					if (Input.mousePosition.x - currentPos.x >= 0)
					{
						if (angle >= -90 && angle < -45)
						{
							Down();
							activeInput = false;
						}
						else if (angle >= -45)
						{
							Right();
							activeInput = false;
						}
					}
					else if (Input.mousePosition.x - currentPos.x < 0)
					{
						if (angle > 45 && angle <= 90)
						{
							Down();
							activeInput = false;
						}
						else if (angle <= 45)
						{
							Left();
							activeInput = false;
						}
					}
				}

			}
		}
		// A release with no swipe counts as a tap. If the raycast at the tap point hits a collider
		// holding a PlayerController, it triggers Hit.
		if (Input.GetMouseButtonUp(0))
		{
			if (activeInput)
			{
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit.collider != null && hit.collider.GetComponent<PlayerController>())
				{
					Hit();
				}
			}

			activeInput = false;
		}
	}
	/// <summary>
	/// Returns atan(dy/dx) in degrees, in -90 to 90. For example, from (0,0) to (30,30): o = 30, a
	/// = 30, atan(1) = 45°. With dx 0, a nonzero dy divides to infinity and gives ±90.
	/// </summary>
	public static float GetAngle(Vector3 form, Vector3 to)
	{
		Vector3 v = Vector3.zero;
		v.x = to.x;
		v.y = form.y;
		float o = to.y - v.y;
		float a = v.x - form.x;

		return RadToDegree(Mathf.Atan(o / a));
	}
	public static float RadToDegree(float radians)
	{
		return (radians) * 180f / (Mathf.PI);
	}
	/// <summary>
	/// Right, Left, Up, Down and Hit use list_Tricks indices 0 to 4, so the list needs at least
	/// five entries.
	/// </summary>
	void Right()
	{
		Debug.Log(list_Tricks[0].trickName);
		DoTrick(list_Tricks[0], SwipeDirection.right);
	}
	void Left()
	{
		Debug.Log(list_Tricks[1].trickName);
		DoTrick(list_Tricks[1], SwipeDirection.left);
	}
	void Up()
	{
		Debug.Log(list_Tricks[2].trickName);
		DoTrick(list_Tricks[2], SwipeDirection.up);
	}
	void Down()
	{
		Debug.Log(list_Tricks[3].trickName);
		DoTrick(list_Tricks[3], SwipeDirection.down);
	}
	void Hit()
	{
		Debug.Log(list_Tricks[4].trickName);
		DoTrick(list_Tricks[4], SwipeDirection.none);
	}
	/// <summary>
	/// Counts every swipe, but acts only when no trick is playing. It then starts a trick drawn at
	/// random from list_Tricks and awards that trick's points when _sd equals the target direction.
	/// </summary>
	void DoTrick(TrickDescription _td, SwipeDirection _sd)
	{
		trickCounter++;
		if (currentTrick == null)
		{
			currentTrick = list_Tricks[UnityEngine.Random.RandomRange(0, list_Tricks.Count)];
			animBeenStarted = false;
			animCurrentPlayer.SetInteger("Kulbits", currentTrick.id);
			if (targetSwipeDirection == _sd)
			{
				SwipeRawDone();
				TextEffect();
				currentCharacter.points += currentTrick.trickPoints;
				StartCoroutine(PushText(currentTrick.trickPoints));
			}
		}
	}
	IEnumerator PushText(float _points)
	{
		// The floating text is given a frame to initialise before SetPoints receives the camera
		// transform and the score label it moves toward.
		var go = Instantiate(goSourceText, currentCharacter.transform.position, Quaternion.identity);
		yield return new WaitForEndOfFrame();
		go.GetComponent<Scene10_Text>().SetPoints(_points, transform, TextPoints.transform);
	}
	string PhraseAfterFall(PlayerController _pc)
	{
		switch (_pc.playerType)
		{
			case PlayerType.pEpa:
				return "hp-62";
			case PlayerType.george:
				return "mk-1";
			case PlayerType.mama:
				return "mh-1";
			case PlayerType.pApa:
				return "m-6";
			case PlayerType.other:
				break;
			default:
				break;
		}
		// Types without their own line, including other, fall back to "mk-1".
		return "mk-1";
	}

	/// <summary>
	/// Unlike SetTargetSwipeDirection, this clears the task and plays the neutral TaskRaw state
	/// without drawing a new direction.
	/// </summary>
	void HideResetRawTask()
	{
		isCorrectSwipe = false;
		animTaskRaw.SetBool("done", false);
		animTaskRaw.Play("TaskRaw");
	}
	void SetTargetSwipeDirection()
	{
		isCorrectSwipe = false;
		animTaskRaw.SetBool("done", false);
		targetSwipeDirection = GetRandomSwipe();
		switch (targetSwipeDirection)
		{
			case SwipeDirection.left:
				animTaskRaw.Play("TaskRawLeft");
				break;
			case SwipeDirection.right:
				animTaskRaw.Play("TaskRawRight");
				break;
			case SwipeDirection.up:
				animTaskRaw.Play("TaskRawUp");
				break;
			case SwipeDirection.down:
				animTaskRaw.Play("TaskRawDown");
				break;
			default:
				break;
		}
	}
	void SwipeRawDone()
	{
		isCorrectSwipe = true;
		animTaskRaw.SetBool("done", true);
	}

	SwipeDirection GetRandomSwipe()
	{
		// Int Range excludes 5, so this yields 1 to 4 and one of the four directions.
		int _rnd = UnityEngine.Random.RandomRange(1, 5);
		switch (_rnd)
		{
			case 1: return SwipeDirection.down;
			case 2: return SwipeDirection.left;
			case 3: return SwipeDirection.right;
			case 4: return SwipeDirection.up;
			default:
				{
					Debug.LogError("NO SWIPE GENERATED");
					return SwipeDirection.none;
				}
		}
	}

	public enum SwipeDirection
	{
		none, left, right, up, down
	};
	public enum Scene10_GameType
	{
		none, run, up, down, afterFall
	}
}
