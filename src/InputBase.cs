/*
 * A touch listener for InputManager. An object with a collider under the touch gets the touch
 * through the raycast; a focused object (one that put itself in InputManager's focus list and
 * answers IsFocused with true) gets every touch wherever it lands. All points are world points.
 */
using UnityEngine;

public abstract class InputBase : MonoBehaviour
{
    public abstract bool IsFocused();

    public abstract bool OnTouchDown(Vector2 worldPoint);

    public abstract bool OnTouchUp(Vector2 worldPoint);

    public abstract bool OnTouchMove(Vector2 worldPoint);

    public abstract bool OnTouchExit(Vector2 worldPoint);
}
