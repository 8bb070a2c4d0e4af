using UnityEngine;

/// <summary>Level 3 opening: the family walks through the living room and the children sit down.</summary>
public static class Scene3Scene
{
    /// <summary>The room both Scene3 and Scene4_End play in: furniture and the cat.</summary>
    public static GameObject Room()
    {
        var cam = Kit.Level();
        cam.AddComponent<CameraController>();
        Kit.Sprite("Cat_mama", null, 5, 0);
        Kit.Sprite("Divan", null, -3, -1, 3, 1);
        Kit.Sprite("Kreslo", null, 3, -1);
        Kit.Sprite("Stol", null, 0, -2, 2, 1);
        return cam;
    }

    [Scene("Scene3")]
    public static void Build()
    {
        Room();
        Kit.Family(-7, -0.5f, -2, null, "Pepa", "George");
        Kit.Family(-6.5f, 0.5f, -2, null, "Hippo_mama", "Hippo_papa");
        Kit.Obj("WayMama", null, -4, -1.5f);
        Kit.Obj("WayPapa", null, -2, -1.5f);
        Kit.Obj("WayGeorge", null, -5, -2.5f);
        Kit.Obj("WayPepa", null, -5, -3);
        for (int i = 1; i <= 4; i++)
        {
            Kit.Obj("WayGeorge (" + i + ")", null, -5 + i * 0.5f, -2.5f);
            Kit.Obj("WayPepa (" + i + ")", null, -5 + i, -3);
        }
        Kit.Obj("Scene3").AddComponent<Scene3>();
    }
}
