/*
 * Runs a drag-and-drop matching game. A piece (DragGame_Child) is placed when it lands on a target
 * (DragGame_Parent) with the same number, and each placement lowers a count of remaining pieces
 * until the game ends. OverrideLevelParams sets that count and StartGame turns play on. UpdateHard
 * or UpdateEasy then has to be called each frame from outside, because nothing here calls them.
 * UpdateHard lets the player drag and drop a piece, while UpdateEasy moves a tapped piece straight
 * to its matching target. Static events report correct and wrong drops, the end of the game and
 * two timed hint stages, and the hint loop restarts after each correct placement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragGame : MonoBehaviour
{
	private PlayerController pepaController_base;
	/// <summary>
	/// Signature shared by OnDropCorrect and OnDropWrong, which pass the dropped piece and the
	/// target it was released on.
	/// </summary>
	public delegate void DropCorrect (DragGame_Child element, DragGame_Parent parent);
	public static event DropCorrect OnDropCorrect;

	public static event DropCorrect OnDropWrong;

	public delegate void DropWrong ();
	/// <summary>
	/// Raised only by UpdateEasy, when a tapped piece matches no target in the scene.
	/// </summary>
	public static event DropWrong OnDropWrongNoPar;

	public delegate void GameFinished ();
	public static event GameFinished OnGameFinished;

	/// <summary>
	/// True from StartGame until the frame the last piece is placed; while false, both update
	/// methods do nothing and the Helper loop ends.
	/// </summary>
	public bool game;
	/// <summary>
	/// Piece picked on the last mouse press, kept across frames so the hold and release steps act
	/// on the same object.
	/// </summary>
	public Transform hit;
	public bool pressed;

	public delegate void delHelper ();

	public static event delHelper OnHelperFirst;
	public static event delHelper OnHelperSecond;

	/// <summary>
	/// Pieces still to place. Each correct drop subtracts one, and reaching zero ends the game on
	/// the next update call.
	/// </summary>
	private int partsLeft;
	private bool isGetByName;
	private string nameChild;


	//CheckHelper
	private float helperTimer = 0;
	/// <summary>
	/// Handle of the running Helper coroutine, kept so RunHelper and StopHelper can stop that exact
	/// instance.
	/// </summary>
	private IEnumerator ieHelper;
	/// <summary>
	/// Seconds waited before each hint stage; as a byte it ranges from 0 to 255.
	/// </summary>
	private byte helperDelay = 5;
	// Use this for initialization
	void Start ()
	{
		InitLayers ();
	}

	/// <summary>
	/// Assigns sorting layers to four named scene objects through StaticParams and moves one of
	/// them to order 20, once at Start.
	/// </summary>
	void InitLayers ()
	{
		StaticParams.SetLayer ("Hippo_mama", "up2");
		StaticParams.SetLayer ("Hippo_papa", "up1");
		StaticParams.SetLayer ("Pepa", "up4");
		StaticParams.SetLayer ("George", "up5");

		StaticParams.SetOrderInLayer ("George", 20);

	}


	/// <summary>
	/// partsLeft defaults to 0, so OverrideLevelParams has to run first; otherwise the first update
	/// call takes the end branch and finishes the game at once.
	/// </summary>
	public virtual void StartGame ()
	{
		game = true;
		RunHelper ();
	}


	/// <summary>
	/// Sets the piece count and, when _isGetByName is true, the name substring a piece must contain
	/// to be picked up. This overload also stores the player controller.
	/// </summary>
	public virtual void OverrideLevelParams (int _partsLeft, bool _isGetByName, string _nameChild, PlayerController _pepaControler)
	{
		partsLeft = _partsLeft;
		nameChild = _nameChild;
		isGetByName = _isGetByName;
		pepaController_base = _pepaControler;
	}


	/// <summary>
	/// Same as the overload above, but it leaves the stored player controller unchanged.
	/// </summary>
	public virtual void OverrideLevelParams (int _partsLeft, bool _isGetByName, string _nameChild)
	{
		partsLeft = _partsLeft;
		nameChild = _nameChild;
		isGetByName = _isGetByName;
	}

	/// <summary>
	/// Three steps keyed to the mouse button: a press picks the piece under the cursor, holding
	/// eases it toward the cursor, and releasing judges whatever lies under the cursor.
	/// </summary>
	public void UpdateHard ()
	{
		
		if (game) {
			HelperUpdate ();
			if (partsLeft > 0) {

				if (Input.GetMouseButtonDown (0)) {
					// A 2D raycast with a zero direction returns the collider at that point, so
					// this finds the object under the cursor.
					RaycastHit2D uray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					hit = uray.transform;
					if (hit) {

						// With isGetByName the match is by name substring; an object of that name
						// without DragGame_Child is no piece, so it is not picked up.
						if (hit.GetComponent<DragGame_Child> () && (!isGetByName || hit.name.Contains (nameChild)) && !hit.GetComponent<DragGame_Child> ().busyBack) {
							pressed = true;

							// Turning off the piece's own collider lets the release raycast hit
							// the target underneath instead of the dragged piece.
							hit.GetComponent<BoxCollider2D> ().enabled = false;
							// Raises the piece's sprites above others while dragged, and switches
							// them to the drag layer if that is enabled. The move coroutines undo
							// both when they finish.
							hit.GetComponent<DragGame_Child> ().SetTemp__OrderInLayer ();
							hit.GetComponent<DragGame_Child> ().SetTemp__SortingLayer ();
							hit.GetComponent<DragGame_Child> ().SetState (DragGame_Child_State.drag);

						}
					}
				}

				if (pressed && Input.GetMouseButton (0)) {
					Vector2 mousePos2D = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					if (hit && hit.GetComponent<DragGame_Child> ()) {
						// A Lerp factor of deltaTime*5 closes about 5*deltaTime of the gap each
						// frame, about 1/12 at 60 fps, so the piece trails the cursor smoothly.
						hit.transform.position = Vector2.Lerp (hit.transform.position, mousePos2D, Time.deltaTime * 5f);

					}
				}

				if (pressed && Input.GetMouseButtonUp (0)) {
					pressed = false;
					RaycastHit2D myRay = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					// Only a release over a DragGame_Parent is judged; a release anywhere else
					// falls straight through to the return step below.
					if (myRay.collider && myRay && myRay.transform.GetComponent<DragGame_Parent> ()) {
						if (CheckIsDropCorrect (myRay.collider.GetComponent<DragGame_Parent> (), hit)) {
							StartCoroutine (MoveToCorrectPlace (hit.transform, myRay.transform));
							partsLeft -= 1;
							// Marking the piece placed keeps the return step below from sending it
							// back.
							hit.GetComponent<DragGame_Child> ().placed = true;
							hit.GetComponent<DragGame_Child> ().SetState (DragGame_Child_State.dropCorrect);
							hit.GetComponent<DragGame_Child> ().DropCorret (myRay.transform.GetComponent<DragGame_Parent> ());
							OnDropCorrect (hit.GetComponent<DragGame_Child> (), myRay.transform.GetComponent<DragGame_Parent> ());
							// Restarting the hint coroutine makes the hint delay count again from
							// this success.
							RunHelper ();

						} else {
							if (OnDropWrong != null) {
								OnDropWrong (hit.GetComponent<DragGame_Child> (), myRay.transform.GetComponent<DragGame_Parent> ());
							}
						}
					}

					// Runs for every release of an unplaced piece, whether it missed all targets
					// or hit a wrong one. The collider comes back on and the piece eases home, and
					// busyBack blocks picking it up until it arrives.
					if (hit && hit.GetComponent<DragGame_Child> () && !hit.GetComponent<DragGame_Child> ().placed) {
						hit.GetComponent<DragGame_Child> ().SetState (DragGame_Child_State.dropWrong);
						hit.GetComponent<BoxCollider2D> ().enabled = true;
						StartCoroutine (MoveBack (hit));
						hit = null;
					}
				}
			} else if (partsLeft == 0) {
				// Clearing game here means this end branch runs once per game.
				game = false;
				StopHelper ();
				OnGameFinished ();
			}


		} else {

		}

	}

	/// <summary>
	/// Tap-to-place variant. A press on a pickable piece checks every DragGame_Parent in the scene
	/// and sends the piece to the first one with a matching number, with no dragging and no return
	/// path. If none matches, OnDropWrongNoPar fires and the piece stays where it is.
	/// </summary>
	public virtual void UpdateEasy ()
	{

		if (game) {
			HelperUpdate ();
			if (partsLeft > 0) {

				if (Input.GetMouseButtonDown (0)) {
					RaycastHit2D uray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					hit = uray.transform;
					if (hit) {

						if (hit.GetComponent<DragGame_Child> () && (!isGetByName || hit.name.Contains (nameChild)) && !hit.GetComponent<DragGame_Child> ().busyBack) {
							DragGame_Parent foundPos = null;
							bool isCorrectDrop = false;
							DragGame_Parent[] allDragGame_Parent = FindObjectsOfType<DragGame_Parent> ();
							foreach (DragGame_Parent p in allDragGame_Parent) {
								if (CheckIsDropCorrect (p, hit.transform)) {
									hit.GetComponent<BoxCollider2D> ().enabled = false;
									hit.GetComponent<DragGame_Child> ().SetTemp__OrderInLayer ();
									hit.GetComponent<DragGame_Child> ().SetTemp__SortingLayer ();

									foundPos = p;
									StartCoroutine (MoveToCorrectPlace (hit.transform, foundPos.transform));
									partsLeft -= 1;
									hit.GetComponent<DragGame_Child> ().placed = true;
									hit.GetComponent<DragGame_Child> ().SetState (DragGame_Child_State.dropCorrect);
									hit.GetComponent<DragGame_Child> ().DropCorret (foundPos.transform.GetComponent<DragGame_Parent> ());
									OnDropCorrect (hit.GetComponent<DragGame_Child> (), foundPos.transform.GetComponent<DragGame_Parent> ());
									RunHelper ();
									isCorrectDrop = true;
									break;
								}

							}

							if (!isCorrectDrop) {
								OnDropWrongNoPar ();
							}

						}
					}
				}

			} else if (partsLeft == 0) {
				game = false;
				StopHelper ();
				OnGameFinished ();
			}


		} else {

		}

	}

	public virtual void HelperUpdate ()
	{
		// Only accumulates helperTimer; the hints themselves are timed by the Helper coroutine.
		helperTimer += Time.deltaTime;
	}


	/// <summary>
	/// True only when both objects exist, carry their components and share a number. For example,
	/// piece 3 on target 3 is correct, but on target 4 it is not.
	/// </summary>
	public virtual bool CheckIsDropCorrect (DragGame_Parent hit2, Transform hit)
	{
		if (!hit)
			return false;
		if (!hit2)
			return false;
		if (!hit2.GetComponent<DragGame_Parent> ())
			return false;
		if (!hit.GetComponent<DragGame_Child> ())
			return false;
		if (hit2.number == hit.GetComponent<DragGame_Child> ().number)
			return true;

		return false;
	}

	public virtual IEnumerator MoveToCorrectPlace (Transform _from, Transform _to)
	{
		Debug.Log ("222");
		// The do-while moves the piece for at least one frame, then stops within 0.005 units of
		// the target and restores the default sorting order and layer.
		do {

			_from.position = Vector2.Lerp (_from.position, _to.position, Time.deltaTime * 5f);
			yield return new WaitForEndOfFrame ();
		} while(Vector2.Distance (_from.position, _to.position) > 0.005f);


		_from.GetComponent<DragGame_Child> ().ReturnDefault__OrderInLayer ();
		_from.GetComponent<DragGame_Child> ().ReturnDefault__SortingLayer ();
	}

	public virtual IEnumerator MoveBack (Transform _objectToMove)
	{
		// busyBack stays true for the whole trip, so neither update method can pick the piece up
		// mid-way. The trip ends within 0.05 units of the position recorded in
		// DragGame_Child.Start.
		_objectToMove.GetComponent<DragGame_Child> ().placed = false;
		_objectToMove.GetComponent<DragGame_Child> ().busyBack = true;
		do {
			_objectToMove.transform.position = Vector2.Lerp (_objectToMove.transform.position, _objectToMove.GetComponent<DragGame_Child> ().defaultPosition, Time.deltaTime * 5f);
			yield return new WaitForEndOfFrame ();
		} while(Vector2.Distance (_objectToMove.transform.position, _objectToMove.GetComponent<DragGame_Child> ().defaultPosition) > 0.05f);
		_objectToMove.GetComponent<DragGame_Child> ().busyBack = false;

		_objectToMove.GetComponent<DragGame_Child> ().ReturnDefault__OrderInLayer ();
		_objectToMove.GetComponent<DragGame_Child> ().ReturnDefault__SortingLayer ();
	}


	public virtual void RunHelper ()
	{

		// Stopping the old instance first keeps a single hint loop running, with its delay counted
		// from now.
		if (ieHelper != null) {
			StopCoroutine (ieHelper);
		}
		ieHelper = Helper ();
		StartCoroutine (ieHelper);

	}

	public virtual void StopHelper ()
	{
		if (ieHelper != null) {
			StopCoroutine (ieHelper);
		}
	}

	public virtual void OverrideHelperDelay (byte _time)
	{
		helperDelay = _time;
	}

	public virtual IEnumerator Helper ()
	{
		// Alternates the two hint events every helperDelay seconds; with a delay of 5 they fire at
		// 5 s, 10 s, 15 s and so on. game is checked only before each pair of waits, so StopHelper
		// is what halts the loop mid-cycle.
		while (game) {
			yield return new WaitForSeconds (helperDelay);

			OnHelperFirst ();

			yield return new WaitForSeconds (helperDelay);

			OnHelperSecond ();
		}

	}


}
