using UnityEngine;

/// <summary>Level 1 opening: the plane lands (its clip's event calls Scene1_Plane.PlaneOnGround).</summary>
public static class Scene1Scene
{
    [Scene("Scene1")]
    public static void Build()
    {
        Kit.Level().AddComponent<Scene1>();

        var plane = Kit.Sprite("Plane", null, -4, 2, 3, 1);
        Kit.Anim(plane, ("plane_landing", 4f, "PlaneOnGround"));
        plane.AddComponent<Scene1_Plane>();
    }
}
