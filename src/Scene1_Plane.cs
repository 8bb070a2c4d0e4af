/*
 * Holds a static flag that an animation event raises when the plane lands.
 */
using UnityEngine;

public class Scene1_Plane : MonoBehaviour {

    public static bool planeOnGround;

    void Start()
    {
        // Static fields outlive a scene load, so the flag is cleared on each start.
        planeOnGround = false;
    }

    /// <summary>
    /// called in anim
    /// </summary>
    public void PlaneOnGround()
    {
        planeOnGround = true;
    }
}
