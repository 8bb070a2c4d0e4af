using UnityEngine;

/// <summary>Level 8: the cafeteria. The family walks past tables of dishes; the player taps the six dishes of
/// the menu onto the tray, opens the tray's board to send wrong ones back, and closes it to walk on.</summary>
public static class Scene8Scene
{
    public static readonly string[] Dishes = { "Food_apple", "Food_cake", "Food_pizza", "Food_soup", "Food_juice", "Food_salad", "Food_fish", "Food_bread" };

    [Scene("Scene8")]
    public static void Build()
    {
        // Scene8 sits on the camera, which it eases after George; the tray, the menu and the board ride along.
        var cam = Kit.Level();
        var scene = cam.AddComponent<Scene8>();

        // The family on y = -4, Papa pushing the cart; Pepa's object is named "Peppa" here.
        foreach (var pc in Kit.Family(-6, 1.5f, -4, null, "Hippo_papa", "Hippo_mama", "George", "Peppa"))
            pc.gameObject.AddComponent<EntityPlayer>();
        Kit.Obj("Telega_", null, -7.5f, -4).AddComponent<Animator>();
        Kit.Obj("TrashPoint", null, 0, -8);

        // The dishes (Scene8.list_FoodSource) and the table they are laid on, three kinds twice each.
        foreach (var name in Dishes)
        {
            var dish = EngineHost.Prefab(name);
            Kit.Anim(Kit.Obj("Helper", dish), ("HelperNone", 0, null), ("FoodHelper", 0.7f, null));
            Kit.Art(dish, 0.8f, 0.8f).AddComponent<Animator>().enabled = false;
            dish.AddComponent<Scene8_Food>();
            scene.list_FoodSource.Add(dish);
        }
        scene.goEelementsSource = Table(EngineHost.Prefab("Table"));
        Table(Kit.Obj("Table", null, -2.09f, 0));
        Table(Kit.Obj("Table", null, 16.61f, 0));

        // The tray at the top left, its six slots in two rows; the wanted dishes' places and ticks at the top.
        var tray = Kit.Sprite("Podnos", cam, -6.5f, 2.5f, 3, 1.5f);
        for (int i = 1; i <= 6; i++) Kit.Obj("FoodPos_" + i, tray, -7.5f + (i - 1) % 3, i <= 3 ? 2.8f : 2.2f);
        for (int i = 1; i <= 6; i++)
        {
            Kit.Obj("WantedFood_FoodPos_" + i, cam, -2 + 1.2f * i, 4.2f);
            Kit.Obj("WantedFood_OK_" + i, cam, -2 + 1.2f * i, 4.2f).SetActive(false);
        }
        tray.AddComponent<Scene8_Podnos>();

        // The menu book: its opening clip shows the wanted dishes, its closing clip starts the walk.
        var book = Kit.Obj("Food_Menu_book", cam);
        for (int i = 1; i <= 6; i++) Kit.Obj("Food_Menu_food_" + i, book, -2.5f + (i - 1) % 3 * 2.5f, i <= 3 ? 1 : -1);
        Kit.Anim(book, ("Food_menu", 2, "Scene8_MenuEnded"), ("Food_menuInverse", 1, "Scene8_MenuEndedClosed"));
        book.AddComponent<OnAnimatorEvents>();
        book.SetActive(false);

        // The tray's board: six places and its Close button.
        var board = Kit.Obj("FoodTable", cam);
        for (int i = 1; i <= 6; i++) Kit.Obj("FoodPos_" + i, board, -3.5f + i, 0.8f);
        Kit.Sprite("Close", board, 4.5f, 0.8f);
        board.AddComponent<Scene8_FoodTable>();
        board.SetActive(false);
    }

    /// <summary>A table with its six dish anchors food_1..6.</summary>
    static GameObject Table(GameObject table)
    {
        float x = table.transform.position.x;
        for (int i = 1; i <= 6; i++) Kit.Obj("food_" + i, table, x - 3.5f + i, -1);
        table.AddComponent<Scene8_Table>();
        return table;
    }
}
