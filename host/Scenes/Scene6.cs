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
        Kit.Level();
        Kit.Family(-8, 1, -3, null, "Hippo_papa", "Hippo_mama", "George", "Pepa");
        Kit.Obj("Way_PApa", null, -1, -3);
        Kit.Obj("Way_Mama", null, 0.5f, -3);
        Kit.Obj("Way_George", null, 2, -3);
        Kit.Obj("Way_Pepa", null, 3.5f, -3);
        Kit.Obj("Scene6").AddComponent<Scene6>();
    }
}
