using UnityEngine;

/// <summary>Level 2 ending: the car drives off and the family walks away with the bags.</summary>
public static class Scene2_EndScene
{
    [Scene("Scene2_End")]
    public static void Build()
    {
        // First, so its Start loads the voice clips before the scene script talks.
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        var cam = Kit.Camera().gameObject;
        Kit.GameButtons();

        var car = Kit.Obj("car2", null, 0, -1);
        Kit.Anim(Kit.Sprite("blue car", car, 0, -1, 3, 1.5f), ("car_drive", 0, null));
        Kit.Obj("Way_Car", null, 9, -1);

        Kit.Character("Pepa", PlayerType.pEpa, -1, -2);
        Kit.Character("George", PlayerType.george, -0.5f, -2);
        Kit.Character("Hippo_mama", PlayerType.mama, 0.5f, -2);
        Kit.Character("Hippo_papa", PlayerType.pApa, 1, -2);
        Kit.Obj("Way_Pepa", null, -4, -2);
        Kit.Obj("Way_George", null, -3.5f, -2);
        Kit.Obj("Way_Mama", null, -2.5f, -2);
        Kit.Obj("Way_PApa", null, -2, -2);
        cam.AddComponent<Scene2_End>();
    }
}
