using UnityEngine;

/// <summary>Level 1 ending: the taxi with the family drives to its waypoint, the camera follows car2.</summary>
public static class Scene1_EndScene
{
    [Scene("Scene1_End")]
    public static void Build()
    {
        // First, so its Start loads the voice clips before the scene script talks.
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        // The family first: Scene1_End's Awake seats them through their Animators.
        var car = Kit.Obj("car2", null, -6, -1);
        Kit.Family(-6.5f, 0.5f, -1, car, "Pepa", "George", "Hippo_mama", "Hippo_papa");
        var blueCar = Kit.Sprite("blue car", car, -6, -1, 3, 1.5f);
        Kit.Anim(blueCar, ("car_drive", 0, null));
        blueCar.AddComponent<AudioSource>();
        Kit.Obj("LookAtPoint", null, -2, 0);
        Kit.Obj("WayPointTaxi1", null, 2, -1);

        Kit.GameButtons();
        var cam = Kit.Camera(5, -2, 0).gameObject;
        cam.AddComponent<CameraController>();
        cam.AddComponent<Scene1_End>().car = car.transform;
    }
}
