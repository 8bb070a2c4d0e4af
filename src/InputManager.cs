/*
 * Turns the first touch of each frame into calls on InputBase objects. Process, called per frame
 * after Init, first sends the touch to every focused object. It then raycasts at the touch point
 * and sends the touch to an unfocused InputBase it hits. Finally it records the touch's world
 * position and per-frame delta. LockListener stops all of this except a mouse-click check that
 * loads the main menu scene from an "exit"-tagged 3D collider.
 */
using System.Collections.Generic;

using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    public LayerMask touchInputMask;

    /// <summary>
    /// Objects that receive touches wherever they land. Duplicates are allowed, and each copy is
    /// called.
    /// </summary>
    private List<InputBase> focused;
    private Vector2 touchPosition;
    private Vector2 prevTouchPosition;
    private Vector2 deltaPosition;
    private bool lockTouchListener;

    #region MONOBEHAVIOUR_FUNCTIONS
    void Awake()
    {
        Instance = this;
    }
    #endregion

    #region PUBLIC_FUNCTIONS
    /// <summary>
    /// Must run before Process or any focus call, because it creates the list they use.
    /// </summary>
    public void Init()
    {
        focused = new List<InputBase>();
        lockTouchListener = false;
        touchPosition = default(Vector2);
        prevTouchPosition = default(Vector2);
        deltaPosition = default(Vector2);
    }

    public void Release()
    {
        focused.Clear();
        lockTouchListener = false;
    }

    public void LockListener(bool _lock)
    {
        lockTouchListener = _lock;
    }

    public bool IsListenerLocked()
    {
        return lockTouchListener;
    }

    public Vector2 GetTouchPosition()
    {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition()
    {
        return deltaPosition;
    }

    public bool HasFocusedObjects()
    {
        return focused.Count > 0;
    }

    public void SetFocus(InputBase _focus)
    {
        focused.Add(_focus);
    }

    public void RemoveFocus(InputBase _focus)
    {
        // List.Remove drops only the first copy of an object that was focused twice.
        focused.Remove(_focus);
    }

    public void ClearFocus()
    {
        focused.Clear();
    }

    public void Process()
    {
        prevTouchPosition = touchPosition;

        // Checked before the lock, so this click still fires while touches are locked.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 500f) && hit.collider.tag == "exit")
                Application.LoadLevel("mainmenu");
        }

        // A locked frame also skips the delta update, so GetDeltaPosition keeps its last value.
        if (lockTouchListener)
            return;

        FocusedItems();

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            CheckTouch(touch.phase, touch.position);
            touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
            // On a touch's first frame the delta becomes zero, not the jump from the previous
            // touch.
            if (touch.phase == TouchPhase.Began)
                prevTouchPosition = touchPosition;
        }

        // Example: previous (1, 2) and current (1.5, 2) give (0.5, 0). With no touch both match,
        // so the delta is zero.
        deltaPosition = touchPosition - prevTouchPosition;
    }
    #endregion

    #region PRIVATE_FUNCTIONS
    private void CheckTouch(TouchPhase phase, Vector3 position)
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(position);
        // A zero direction makes this a point test for a collider under worldPoint within the
        // mask.
        RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero, 20f, touchInputMask);

        if (hit.collider != null)
        {
            GameObject hitObject = hit.transform.gameObject;
            InputBase input = hitObject.GetComponent<InputBase>();
            if (input)
                Touch(input, phase, hit.point, false);
        }
    }

    private bool Touch(InputBase input, TouchPhase phase, Vector2 point, bool focus = false)
    {
        bool result = false;

        // Matching IsFocused against focus keeps the two paths apart, so a focused object hit by
        // the raycast is not called twice.
        if (input != null && input.IsFocused() == focus)
        {
            if (phase == TouchPhase.Began)
                result = input.OnTouchDown(point);
            if (phase == TouchPhase.Ended)
                result = input.OnTouchUp(point);
            if (phase == TouchPhase.Stationary || phase == TouchPhase.Moved)
                result = input.OnTouchMove(point);
            if (phase == TouchPhase.Canceled)
                result = input.OnTouchExit(point);
        }

        return result;
    }

    private void FocusedItems()
    {
        TouchPhase phase = TouchPhase.Began;
        Vector3 position = new Vector3();

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            phase = touch.phase;
            position = touch.position;
        }

        position = Camera.main.ScreenToWorldPoint(position);

        // Began goes only to raycast hits. With no touch the phase stays Began, so nothing is
        // sent.
        if (phase != TouchPhase.Began)
        {
            // Walks backwards so a handler that removes itself does not shift entries not yet
            // visited.
            for (int i = focused.Count - 1; i >= 0; i--)
            {
                InputBase input = focused[i];
                Touch(input, phase, position, true);
            }
        }
    }
    #endregion
}
