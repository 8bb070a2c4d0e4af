/*
 * Builds the Level 2 ending: the camera, car2 with its blue car sprite and the Way_Car point to
 * its right, and the family in two pairs with one Way_ point each. Scene2_End goes on the camera
 * last.
 */
using UnityEngine;

/// <summary>Level 2 ending: the car drives off and the family walks away with the bags.</summary>
public static class Scene2_EndScene
{
    [Scene("Scene2_End")]
    public static void Build()
    {
        var cam = Kit.Level();

        var car = Kit.Obj("car2", null, 0, -1);
        Kit.Anim(Kit.Sprite("blue car", car, 0, -1, 3, 1.5f), ("car_drive", 0, null));
        Kit.Obj("Way_Car", null, 9, -1);

        Kit.Family(-1, 0.5f, -2, null, "Pepa", "George");
        Kit.Family(0.5f, 0.5f, -2, null, "Hippo_mama", "Hippo_papa");
        Kit.Obj("Way_Pepa", null, -4, -2);
        Kit.Obj("Way_George", null, -3.5f, -2);
        Kit.Obj("Way_Mama", null, -2.5f, -2);
        Kit.Obj("Way_PApa", null, -2, -2);
        cam.AddComponent<Scene2_End>();
    }
}
