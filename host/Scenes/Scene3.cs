using UnityEngine;

/// <summary>Level 3 opening: the family walks through the living room and the children sit down.</summary>
public static class Scene3Scene
{
    /// <summary>The room both Scene3 and Scene4_End play in: furniture and the cat.</summary>
    public static GameObject Room()
    {
        // First, so its Start loads the voice clips before the scene script talks.
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        var cam = Kit.Camera().gameObject;
        cam.AddComponent<CameraController>();
        Kit.GameButtons();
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
        Kit.Character("Pepa", PlayerType.pEpa, -7, -2);
        Kit.Character("George", PlayerType.george, -7.5f, -2);
        Kit.Character("Hippo_mama", PlayerType.mama, -6.5f, -2);
        Kit.Character("Hippo_papa", PlayerType.pApa, -6, -2);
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
