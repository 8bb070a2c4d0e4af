using System;
using System.Linq;
using UnityEngine;

/// <summary>Level 12: the ice-cream parlour. Each of the family orders a cone, an ice cream, a syrup and a
/// topping, which the player picks in turn by tapping them; a wrong pick of the right kind gets a "wrong" line.</summary>
public static class Scene12Scene
{
    /// <summary>The items of one kind: IngredientType's members in fours, cones, ice creams, syrups, toppings.</summary>
    public static IngredientType[] Items(IngredientBaseType kind) =>
        Enumerable.Range((int)kind * 4, 4).Select(i => (IngredientType)i).ToArray();

    /// <summary>Where Pepa reads each kind's items from: the line after the kind's opener (hp-91 cone, hp-86
    /// ice cream, hp-96 syrup, hp-101 topping).</summary>
    static readonly int[] FirstPhrase = { 92, 87, 97, 102 };

    [Assets]
    public static void Assets()
    {
        Kit.Clips("Sounds/English", 1.5f, Enumerable.Range(38, 14).Concat(Enumerable.Range(86, 28)).Select(n => "hp-" + n).ToArray());
        // Resources/Scene12/<IngredientType>: the copies that fly to the cone and show in the thought cloud.
        foreach (IngredientType type in Enum.GetValues(typeof(IngredientType)))
        {
            var item = Item(type, EngineHost.Prefab(type.ToString()));
            if (Kind(type) == IngredientBaseType.rojok) Cone(item);
            Resources.Register("Scene12/" + type, item);
        }
    }

    /// <summary>A cone as the customer gets it: the scoop and syrup it tints, a place per topping, its
    /// animator and the Entity the customer holds.</summary>
    static void Cone(GameObject cone)
    {
        cone.AddComponent<Animator>();
        Kit.Obj("iceCream", cone, 0, 0.6f).AddComponent<SpriteRenderer>();
        Kit.Obj("Sirop", cone, 0, 0.8f).AddComponent<SpriteRenderer>();
        var toppings = Items(IngredientBaseType.finery);
        for (int i = 0; i < toppings.Length; i++) Kit.Obj("FineryPos_" + toppings[i], cone, -0.3f + 0.2f * i, 1f);
        cone.AddComponent<Entity>().currentPart = EntityPart.Hand;
    }

    static IngredientBaseType Kind(IngredientType type) => (IngredientBaseType)((int)type / 4);

    /// <summary>An item with its data set before it wakes (the parent is an inactive group or a prefab).</summary>
    static GameObject Item(IngredientType type, GameObject go)
    {
        Kit.Art(go, 0.8f, 0.8f).AddComponent<DragGame_Child>();
        var ingredient = go.AddComponent<Scene12_Ingredient>();
        ingredient.currentIngreientBaseType = Kind(type);
        ingredient.currentIngredientType = type;
        ingredient.cloudScaleFactor = 0.5f;
        return go;
    }

    [Scene("Scene12")]
    public static void Build()
    {
        Kit.Level(5, -1.5f);

        // The counter, left to right: the cone rack, the ice-cream machine, the syrups, the toppings.
        var groups = Kit.Obj("Counter");
        groups.SetActive(false);
        var rack = Kit.Obj("podstavkaAllIcecreams", groups, -6, -1);
        Kit.Obj("PodstavkaTrain_zeroPos", null, -2, -1.5f);
        Kit.Obj("PodstavkaTrain", null, -2, -1.5f).AddComponent<DragGame_Child>();
        Kit.Sprite("IceCreamPlace", null, -2, -3.2f, 0.5f, 0.3f);
        Kit.Obj("RojokSiropPos", null, 3, -1.5f);
        Kit.Obj("FineryPosForPodstavka", null, 6.5f, -1.5f);
        for (int kind = 0; kind < 4; kind++)
        {
            var items = Items((IngredientBaseType)kind);
            for (int i = 0; i < 4; i++)
            {
                float x = new[] { -7.5f, -3.5f, 1.5f, 5f }[kind] + i;
                string name = items[i].ToString();
                Item(items[i], Kit.Obj(name, kind == 0 ? rack : groups, x, kind == 0 ? -1 : 1));
                if (kind == 1)
                {
                    Kit.Anim(Kit.Obj("Lever_" + name, null, x, 2.2f), ("Lever", 0.5f, null));
                    Kit.Obj("IcecreamPos_" + name, null, x, -1.5f);
                }
                if (kind == 1 || kind == 2) Kit.Obj("IcecreamEffect_" + name, null, x, 0).SetActive(false);
            }
        }
        groups.SetActive(true);

        // The family in line on the left, the ice-cream man behind the counter, and their places.
        foreach (var pc in Kit.Family(-9, -1, -2, null, "George", "Hippo_mama", "Hippo_papa", "Pepa"))
            pc.gameObject.AddComponent<EntityPlayer>();
        for (int i = 0; i < 4; i++) Kit.Obj(new[] { "Pos_George1", "Pos_Mama1", "Pos_Papa1", "Pos_Pepa1" }[i], null, 0.5f + i, -3);
        Kit.Character("Racoon_papa", PlayerType.nonHippoCharacter, -1.5f, 3.2f);
        Kit.Obj("Pos_Racoon_papa", null, -1.5f, 3.2f);
        Kit.Obj("Pos_Racoon_papa (1)", null, 2.5f, 3.2f);
        Kit.Obj("Pos_Racoon_papa (2)", null, 6f, 3.2f);
        Kit.Obj("WayPointOrder", null, -3.5f, -2);
        Kit.Obj("WayPointOrder (1)", null, 1, -2);
        Kit.Obj("WayPointOrder (2)", null, 4.5f, -2);
        Kit.Obj("WayPointOrder (3)", null, 7.5f, -2);
        Kit.Obj("WayPointOrder2", null, 12, -2);

        // The customer's thought cloud and the places it moves to.
        Kit.Obj("CloudPos", null, -3.5f, 3);
        Kit.Obj("CloudPos (1)", null, 1, 3);
        Kit.Obj("CloudPos (2)", null, 4.5f, 3);
        Kit.Obj("cloud_base");
        Kit.Cloud(-3.5f, 3);

        var scene = Kit.Obj("Scene12").AddComponent<Scene12>();
        var lists = new[] { scene.list_rojok, scene.list_icecream, scene.list_syrup, scene.list_finery };
        for (int kind = 0; kind < 4; kind++)
            for (int i = 0; i < 4; i++)
                lists[kind].Add(new Ingredient { ingredientType = Items((IngredientBaseType)kind)[i], phrase = "hp-" + (FirstPhrase[kind] + i) });
    }
}
