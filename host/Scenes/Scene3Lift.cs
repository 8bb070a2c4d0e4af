/*
 * Builds the lift game: the camera with its idle and stop clips, the lift with its floor number, a
 * twelve-button panel, the family, eleven guests, three exit points and Scene3_LiftGame on the
 * camera. Every button carries its floor number. Only buttons whose floor is in Rides get that
 * ride's phrase and a hidden door decoration.
 */
using UnityEngine;

/// <summary>Level 3 lift game: five rides, each to the floor a passenger asks for on the button panel.</summary>
public static class Scene3LiftScene
{
    /// <summary>The floors asked for, with the passenger who asks and the line that asks.</summary>
    public static readonly (int floor, string asker, string phrase)[] Rides =
        { (3, "Jiraffe_mama", "m-4"), (5, "Leo_grandpa", "m-5"), (7, "Dog_son", "m-9"), (9, "Cat_daughter", "m-10"), (11, "Pepa", "hp-116") };

    [Scene("Scene3Lift")]
    public static void Build()
    {
        var cam = Kit.Level();
        Kit.Anim(cam, ("Lift_Camera_Idle", 0, null), ("Lift_Camera_Stop", 1f, null));
        cam.AddComponent<CameraController>();

        Kit.Anim(Kit.Obj("Lift", null, 0, -1), ("Lift_Idle", 0, null));
        Kit.Obj("FloorNumber", null, 0, 2.2f).AddComponent<TextMesh>();
        Kit.Obj("LiftGame_1", null, 5, 0).AddComponent<SpriteRenderer>();
        Kit.Obj("PanelLookAtPoint", null, 5, 0);
        var panel = Kit.Obj("ButtonsPanel", null, 5, 0);
        for (int n = 1; n <= 12; n++)
        {
            // The buttons form a grid three wide with 0.4 spacing. For n = 5, (n - 1) % 3 = 1
            // gives x = 5.0 and the integer (n - 1) / 3 = 1 gives y = 0.2. For n = 12, x = 5.4 and
            // y = -0.6.
            var button = Kit.Sprite("Button" + n, panel, 4.6f + (n - 1) % 3 * 0.4f, 0.6f - (n - 1) / 3 * 0.4f, 0.3f, 0.3f);
            Kit.Anim(button, ("LiftButtonIdle", 0, null), ("LiftButtonHelper", 0.5f, null));
            var onButton = button.AddComponent<Scene3_Lift_OnButtons>();
            onButton.number = n;
            // The floors in Rides are all different, so each button matches at most one ride.
            // Floors such as 1, 2 or 4 get no phrase or decoration.
            foreach (var ride in Rides)
                if (ride.floor == n)
                {
                    onButton.phrase = ride.phrase;
                    onButton.goDoorDecoration = Kit.Obj("DoorDecoration" + n, null, 0, 1);
                    onButton.goDoorDecoration.AddComponent<SpriteRenderer>();
                    onButton.goDoorDecoration.SetActive(false);
                }
        }

        string[] guests = { "Jiraffe_mama", "Jiraffe_son", "Leo_grandpa", "Leo_son", "Dog_grandma", "Dog_grandpa", "Dog_son",
            "Cat_daughter", "Cat_grandma", "Cat_papa", "Pig_grandpa" };
        foreach (var pc in Kit.Family(-1.5f, 1, -2.5f, null, "Pepa", "George", "Hippo_mama", "Hippo_papa"))
            pc.gameObject.AddComponent<LayerWorker>();
        // Guests stand 0.5 apart from x = -2.5 and alternate rows: even indices at y = -1, odd
        // ones at y = -1.5. For example, i = 3 gives (-1, -1.5).
        for (int i = 0; i < guests.Length; i++)
            Kit.Character(guests[i], PlayerType.nonHippoCharacter, -2.5f + i * 0.5f, -1 - i % 2 * 0.5f).gameObject.AddComponent<LayerWorker>();

        Kit.Obj("PointLiftOut", null, -3, -3);
        Kit.Obj("PointLiftOut (1)", null, -5, -3);
        Kit.Obj("PointLiftOut (2)", null, -7, -3);
        cam.AddComponent<Scene3_LiftGame>();
    }
}
