using UnityEngine;

/// <summary>Level 7: the dressing game. Each of the family in turn walks in and thinks of two clothes; the
/// player taps them on the endless rack below, which scrolls on by itself and shows only what the one in turn
/// can wear. The outfit is saved for the next scenes.</summary>
public static class Scene7Scene
{
    /// <summary>The family, in Scene7's turn order, and the clothes made for each: two head, two body and
    /// two leg pieces (EntityPart = index / 2), enough to fill the rack when it shows one member's only.</summary>
    public static readonly (string name, PlayerType type, string away, string[] clothes)[] Family =
    {
        ("Pepa", PlayerType.pEpa, "AwayPoint_pepa", new[] { "Hat_Pepa", "Bow_Pepa", "Dress_Pepa", "Coat_Pepa", "Boots_Pepa", "Socks_Pepa" }),
        ("George", PlayerType.george, "AwayPoint_george", new[] { "Cap_George", "Helmet_George", "Shirt_George", "Jumper_George", "Boots_George", "Shorts_George" }),
        ("Hippo_mama", PlayerType.mama, "AwayPoint_mama", new[] { "Hat_Mama", "Scarf_Mama", "Dress_Mama", "Jacket_Mama", "Shoes_Mama", "Skirt_Mama" }),
        ("Hippo_papa", PlayerType.pApa, "AwayPoint_papa", new[] { "Hat_Papa", "Cap_Papa", "Shirt_Papa", "Jacket_Papa", "Shoes_Papa", "Trousers_Papa" }),
    };

    /// <summary>Resources/Scene7/&lt;name&gt;: the clothes as the next scenes put them back on.</summary>
    [Assets]
    public static void Clothes()
    {
        foreach (var member in Family)
            for (int i = 0; i < member.clothes.Length; i++)
            {
                var cloth = EngineHost.Prefab(member.clothes[i]);
                cloth.AddComponent<SpriteRenderer>();
                cloth.AddComponent<Entity>().currentPart = (EntityPart)(i / 2);
                Resources.Register("Scene7/" + member.clothes[i], cloth);
            }
    }

    [Scene("Scene7")]
    public static void Build()
    {
        Kit.Level();

        // The family waits off to the left; each walks to WayPoint_1 for its turn, then to its away point.
        Kit.Obj("WayPoint_1", null, -2, -0.5f);
        for (int i = 0; i < Family.Length; i++)
        {
            var pc = Kit.Character(Family[i].name, Family[i].type, -10 - 1.5f * i, -0.5f);
            pc.gameObject.AddComponent<EntityPlayer>();
            pc.gameObject.AddComponent<DragGame_Parent>();
            Kit.Obj(Family[i].away, null, 2 + 1.5f * i, -0.5f);
            Kit.Obj(Family[i].away + " (1)", null, 2.5f + 1.5f * i, -0.5f);
        }

        // The thought cloud over the one in turn.
        Kit.Cloud(-2, 3);

        // The rack: a row of places between the two borders just off screen, each holding one piece of clothing.
        Kit.Obj("BorderPosLeft", null, -10, -4);
        Kit.Obj("BorderPosRight", null, 10, -4);
        var rack = Kit.Obj("ScrollBase", null, 0, -4);
        for (int i = 0, n = 0; i < 6; i++)
            foreach (var member in Family)
            {
                var place = Kit.Obj("Place_" + n++, rack, -8, -4);
                place.AddComponent<SmoothScroll>();
                var cloth = Kit.Sprite(member.clothes[i], place, -8, -4);
                Kit.Anim(Kit.Obj("EntityBloom", cloth, -8, -4));
                cloth.AddComponent<DragGame_Child>();
                var entity = cloth.AddComponent<Entity>();
                entity.currentPart = (EntityPart)(i / 2);
                entity.forPepa = member.type == PlayerType.pEpa;
                entity.forGeorge = member.type == PlayerType.george;
                entity.forMama = member.type == PlayerType.mama;
                entity.forPApa = member.type == PlayerType.pApa;
            }
        rack.AddComponent<ScrollBase>().distanceBetween = 3.5f;

        Kit.Obj("EntityController").AddComponent<EntityController>();
        Kit.Obj("Scene7").AddComponent<Scene7>();
    }
}
