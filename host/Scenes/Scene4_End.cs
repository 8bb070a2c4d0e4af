/*
 * Builds the Level 3 ending in Scene3's room. The camera's Animator is disabled, the family is
 * placed, and each member gets two waypoints leading to the lift, which has Idle, Open and Close
 * clips beside a wall. Scene4_End goes on the camera last.
 */
using UnityEngine;

/// <summary>Level 3, after the jigsaw: the family gets up and boards the lift.</summary>
public static class Scene4_EndScene
{
    [Scene("Scene4_End")]
    public static void Build()
    {
        var cam = Scene3Scene.Room();
        Kit.Anim(cam).enabled = false;

        Kit.Family(-1, 1, -1.5f, null, "Pepa", "George");
        Kit.Family(-4, 2, -1.5f, null, "Hippo_mama", "Hippo_papa");
        Kit.Obj("WayMama", null, 4, -2);
        Kit.Obj("WayPapa", null, 5, -2);
        Kit.Obj("WayGeorge", null, 4.5f, -2.5f);
        Kit.Obj("WayPepa", null, 5.5f, -2.5f);
        Kit.Obj("WayMama1", null, 6.5f, -1.5f);
        Kit.Obj("WayPapa1", null, 7, -1.5f);
        Kit.Obj("WayPepa1", null, 6.5f, -2);
        Kit.Obj("WayGeorge1", null, 7, -2);
        Kit.Anim(Kit.Sprite("Lift", null, 7, -1, 2, 3), ("Idle", 0, null), ("Open", 1f, null), ("Close", 1f, null));
        Kit.Sprite("Wall", null, 7, 0, 4, 6);
        cam.AddComponent<Scene4_End>();
    }
}
