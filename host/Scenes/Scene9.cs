using UnityEngine;

/// <summary>Level 9, a cut-scene: the family, dressed in the clothes picked in Scene7, walks on while Pepa
/// runs ahead; Pepa's line, the cheer and the fade to Scene10.</summary>
public static class Scene9Scene
{
    [Scene("Scene9")]
    public static void Build()
    {
        Kit.Camera();
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        Kit.GameButtons();
        Kit.Character("Hippo_papa", PlayerType.pApa, -7, -3).gameObject.AddComponent<EntityPlayer>();
        Kit.Character("Hippo_mama", PlayerType.mama, -5.5f, -3).gameObject.AddComponent<EntityPlayer>();
        Kit.Character("George", PlayerType.george, -4, -3).gameObject.AddComponent<EntityPlayer>();
        Kit.Character("Pepa", PlayerType.pEpa, -2.5f, -3).gameObject.AddComponent<EntityPlayer>();
        Kit.Obj("PepaWalkPoint", null, 3, -3);
        Kit.Obj("Scene9").AddComponent<Scene9>();
    }
}
