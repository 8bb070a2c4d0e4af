using UnityEngine;

/// <summary>Level 6, a cut-scene: the family runs to its end points, Pepa's line, the cheer with fireworks
/// and the fade to Scene7.</summary>
public static class Scene6Scene
{
    [Assets]
    public static void Sounds() { Kit.Clips("Sounds/English", 1.5f, "hp-35"); }

    /// <summary>The fireworks prefab StaticParams.PushEffectFireworks loads; every level that cheers uses it.</summary>
    [Assets]
    public static void Fireworks()
    {
        var fireworks = EngineHost.Prefab("Fireworks");
        fireworks.AddComponent<ParticleSystem>();
        Resources.Register("Effects/Fireworks", fireworks);
    }

    [Scene("Scene6")]
    public static void Build()
    {
        Kit.Camera();
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        Kit.GameButtons();
        Kit.Character("Hippo_papa", PlayerType.pApa, -8, -3);
        Kit.Character("Hippo_mama", PlayerType.mama, -7, -3);
        Kit.Character("George", PlayerType.george, -6, -3);
        Kit.Character("Pepa", PlayerType.pEpa, -5, -3);
        Kit.Obj("Way_PApa", null, -1, -3);
        Kit.Obj("Way_Mama", null, 0.5f, -3);
        Kit.Obj("Way_George", null, 2, -3);
        Kit.Obj("Way_Pepa", null, 3.5f, -3);
        Kit.Obj("Scene6").AddComponent<Scene6>();
    }
}
