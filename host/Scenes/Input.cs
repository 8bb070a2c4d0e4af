using UnityEngine;

/// <summary>The touch dispatcher, which no level holds: an InputManager driven as its caller would
/// (Init once, Process each frame), a listener with a 2D collider, and a 3D collider tagged "exit".</summary>
public static class InputScene
{
    [Scene("Input")]
    public static void Build()
    {
        Kit.Camera();
        var manager = Kit.Obj("InputManager").AddComponent<InputManager>();
        manager.touchInputMask = Physics2D.DefaultRaycastLayers;
        manager.gameObject.AddComponent<InputDriver>();
        Kit.Sprite("Listener", null, -2, 0, 2, 2).AddComponent<TouchListener>();
        var exit = Kit.Obj("Exit", null, 3, 2);
        exit.tag = "exit";
        exit.AddComponent<BoxCollider>();
    }
}

/// <summary>host-only: the library's caller, initialising the manager and processing every frame.</summary>
public class InputDriver : MonoBehaviour
{
    void Start() { InputManager.Instance.Init(); }

    void Update() { InputManager.Instance.Process(); }
}

/// <summary>host-only: prints the touches it gets through the raycast.</summary>
public class TouchListener : InputBase
{
    public override bool IsFocused() { return false; }

    public override bool OnTouchDown(Vector2 worldPoint)
    {
        Debug.Log("Listener down " + worldPoint);
        return true;
    }

    public override bool OnTouchUp(Vector2 worldPoint)
    {
        Debug.Log("Listener up " + worldPoint);
        return true;
    }

    public override bool OnTouchMove(Vector2 worldPoint) { return false; }

    public override bool OnTouchExit(Vector2 worldPoint) { return false; }
}
