/*
 * Holds the per-piece state that DragGame drives: the matching number, the start position to
 * return to, the placed and returning flags, and the look of each state. Start records the
 * position, the scale and every child sprite's sorting order and layer, which the Set and Return
 * methods later raise and restore. SetState picks a target scale for each state, and when size
 * changes are on, Update eases the scale toward that target every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragGame_Child : MonoBehaviour
{
	public DragGame_Child_State currentState;

	/// <summary>
	/// Compared with DragGame_Parent.number to decide whether a drop is correct.
	/// </summary>
	public int number;
	[HideInInspector]
	public Vector2 defaultPosition;
	[HideInInspector]
	public bool placed;
	[HideInInspector]
	public bool busyBack;
	[HideInInspector]
	public bool isInMoveNow;

	public bool isNeedChangeSortingLayer;
	public string dragSortingLayerName;
	public int objValue;


	public IEnumerator currentCoroutine;



	[System.Serializable]
	public class OrdersLayerParams
	{
		public int defaultOrderInLayer;
		public SpriteRenderer currentSprite;
		public string defaultSortingLayerName;
	}

	/// <summary>
	/// Filled in Start with one entry per child SpriteRenderer, inactive ones included.
	/// </summary>
	public List<OrdersLayerParams> list_orderParams = new List<OrdersLayerParams> ();

	/// <summary>
	/// Offset added to each sprite's sorting order while the piece is dragged.
	/// </summary>
	public int dragOrderInLayer = 100;


	//Calculate Size Params
	public bool isNeedChangeSize;
	private float size_Default;
	private float size_CurrentTarget;
	public float size_Drag;
	public float size_End;


	public bool isNeedChangeRotate;



	// Use this for initialization
	void Start ()
	{
		defaultPosition = new Vector2 (transform.position.x, transform.position.y);

		size_Default = transform.localScale.x;

		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer> (true)) {
			OrdersLayerParams parms = new OrdersLayerParams ();
			parms.currentSprite = sr;
			parms.defaultOrderInLayer = sr.sortingOrder;
			parms.defaultSortingLayerName = sr.sortingLayerName;
			list_orderParams.Add (parms);
		}
		if (isNeedChangeSize) {
			size_CurrentTarget = size_Default;
		}



	}

	// Update is called once per frame
	void Update ()
	{
		if (isNeedChangeSize) {
			// Scale comes from x alone and is applied uniformly. A Lerp factor of deltaTime*2
			// closes about 1/30 of the gap per frame at 60 fps.
			float currentScale_X = Mathf.Lerp (transform.localScale.x, size_CurrentTarget, Time.deltaTime * 2f);
			transform.localScale = new Vector3 (currentScale_X, currentScale_X, currentScale_X);
		}

	}

	public void DropCorret (DragGame_Parent _DragGame_Parent)
	{
		currentState = DragGame_Child_State.dropCorrect;
		if (isNeedChangeRotate) 
		{
			// Rotation toward the target runs through StaticParams.Rotate and only when
			// isNeedChangeRotate is set.
			StartCoroutine (StaticParams.Rotate (transform, _DragGame_Parent.transform));	
		}

	}




	public void ReturnDefault__OrderInLayer ()
	{
		foreach (OrdersLayerParams parms in list_orderParams) {
			parms.currentSprite.sortingOrder = parms.defaultOrderInLayer;
		}
	}

	public void SetTemp__OrderInLayer ()
	{
		foreach (OrdersLayerParams parms in list_orderParams) {
			// Adds to the current order rather than the default one, so two calls without a
			// restore stack the offset: for example, 5 becomes 105 and then 205.
			parms.currentSprite.sortingOrder = parms.currentSprite.sortingOrder + dragOrderInLayer;
		}
	}

	public void ReturnDefault__SortingLayer ()
	{
		if (isNeedChangeSortingLayer) {
			foreach (OrdersLayerParams parms in list_orderParams) {
				parms.currentSprite.sortingLayerName = parms.defaultSortingLayerName;
			}
		}
	}

	public void SetTemp__SortingLayer ()
	{
		if (isNeedChangeSortingLayer) {
			foreach (OrdersLayerParams parms in list_orderParams) {
				parms.currentSprite.sortingLayerName = dragSortingLayerName;
			}
		}
	}

	/// <summary>
	/// defaultState and dropWrong aim back at the scale recorded in Start, drag aims at size_Drag
	/// and dropCorrect at size_End. These targets take effect only when isNeedChangeSize is set.
	/// </summary>
	public void SetState (DragGame_Child_State _state)
	{
		switch (_state) {
		case DragGame_Child_State.defaultState:
			currentState = DragGame_Child_State.defaultState;
			size_CurrentTarget = size_Default;
			break;
		case DragGame_Child_State.dropCorrect:
			size_CurrentTarget = size_End;
			currentState = DragGame_Child_State.dropCorrect;
			break;
		case DragGame_Child_State.drag:
			size_CurrentTarget = size_Drag;
			currentState = DragGame_Child_State.drag;
			break;
		case DragGame_Child_State.dropWrong:
			size_CurrentTarget = size_Default;
			currentState = DragGame_Child_State.dropWrong;
			break;
		default:
			break;
		}
	}

}
