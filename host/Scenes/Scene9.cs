using UnityEngine;

/// <summary>Level 9, a cut-scene: the family, dressed in the clothes picked in Scene7, walks on while Pepa
/// runs ahead; Pepa's line, the cheer and the fade to Scene10.</summary>
public static class Scene9Scene
{
    [Scene("Scene9")]
    public static void Build()
    {
        Kit.Level();
        foreach (var pc in Kit.Family(-7, 1.5f, -3, null, "Hippo_papa", "Hippo_mama", "George", "Pepa"))
            pc.gameObject.AddComponent<EntityPlayer>();
        Kit.Obj("PepaWalkPoint", null, 3, -3);
        Kit.Obj("Scene9").AddComponent<Scene9>();
    }
}
