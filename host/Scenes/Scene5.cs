using System;
using UnityEngine;

/// <summary>Level 5: the hotel corridor. The family walks door to door behind Pig's cart; the player taps
/// each door, then the cart item the room wants. Five random doors are placed in a row from x = 5, the hippo
/// door last; the others are moved out of the way.</summary>
public static class Scene5Scene
{
    /// <summary>The cart items: the collider name the player taps, and Pig's line naming it.</summary>
    public static readonly (string name, string phrase)[] Things =
        { ("Thing_towel", "m-4"), ("Thing_soap", "m-5"), ("Thing_pillow", "m-6"), ("Thing_cup", "m-7"), ("Thing_lamp", "m-8"), ("Thing_brush", "m-9") };

    [Scene("Scene5")]
    public static void Build()
    {
        Kit.Level(5.7f).AddComponent<CameraController>();

        // The family walks right on y = -3 with Pepa in front; Pig pushes the cart behind them.
        var pig = Kit.Character("Pig_papa", PlayerType.other, -9, -3);
        Kit.Family(-7, 1.5f, -3, null, "Hippo_papa", "Hippo_mama", "George", "Pepa");
        Kit.Obj("FollowPointPig", pig.gameObject, -3, 0);
        var cart = Kit.Obj("Telega_", pig.gameObject, -7.2f, -3.5f);
        cart.AddComponent<Animator>();
        Kit.Obj("TelegaTargetPos", cart, -6, -4.6f);

        // Every door of the corridor: the room (its plate, face and item point) and the door the player taps.
        foreach (DoorType type in Enum.GetValues(typeof(DoorType)))
        {
            var room = Kit.Obj("Room_" + type, null, -40, 1);
            room.AddComponent<Animator>().enabled = false;
            Kit.Obj("Number room", room, -40, 2.8f).AddComponent<TextMesh>();
            Kit.Obj("TableFace", room, -40, 2.8f).SetActive(false);
            Kit.Obj("PodnosPoint", room, -39.5f, -1.5f);
            var door = Kit.Sprite("Door_" + type, room, -40, 1, 2, 3);
            Kit.Obj("StopPoint", door, -41, -3);
            Kit.Anim(door, ("Idle", 0, null), ("TurnTable", 1, "Scene5_TurnTable"));
            door.AddComponent<OnAnimatorEvents>();
            door.AddComponent<Scene5_Door>().thisDoorType = type;
        }
        // The residents' effects, shown by their door's reaction, and the giraffe's own drawing.
        foreach (var n in new[] { "Door3_sleepParticle", "Effect_bizon", "water_effect", "Particle_Sing_01" })
            Kit.Obj(n).AddComponent<SpriteRenderer>().gameObject.SetActive(false);
        Kit.Obj("Jiraffe_papa").AddComponent<SpriteRenderer>();
        Kit.Obj("WalllGiraffe").AddComponent<SpriteRenderer>();

        var scene = Kit.Obj("Scene5").AddComponent<Scene5>();
        for (int i = 0; i < Things.Length; i++)
        {
            var thing = Kit.Sprite(Things[i].name, cart, -7.8f + 0.7f * i, -4.6f, 0.6f, 0.6f);
            Kit.Anim(thing, ("Idle", 0, null), ("ThingsHelper", 1, null));
            scene.list_Scene5_PodnosParams.Add(new Scene5_PodnosParams { thingName = Things[i].name, goSceneThing = thing, phrase = Things[i].phrase });
        }
    }
}
