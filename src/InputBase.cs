/*
 * A touch listener for InputManager. An object with a collider under the touch gets the touch
 * through the raycast; a focused object gets every touch wherever it lands. A listener that calls
 * InputManager.SetFocus on itself sets focused too, so it is not also called through the raycast.
 * All points are world points.
 */
using UnityEngine;

public abstract class InputBase : MonoBehaviour
{
    protected bool focused;

    public bool IsFocused()
    {
        return focused;
    }

    public abstract bool OnTouchDown(Vector2 worldPoint);

    public abstract bool OnTouchUp(Vector2 worldPoint);

    public abstract bool OnTouchMove(Vector2 worldPoint);

    public abstract bool OnTouchExit(Vector2 worldPoint);
}
