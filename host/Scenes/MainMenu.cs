using UnityEngine;

/// <summary>The storybook menu: the cover with the age buttons, the map of scene photos and the family.</summary>
public static class MainMenuScene
{
    /// <summary>The map's levels in unlock order, as the levels' Photo calls name them.</summary>
    public static readonly string[] Levels = { "1", "2", "3", "5", "6", "8", "9", "11ValleyBall", "12" };

    [Scene("MainMenu")]
    public static void Build()
    {
        var menu = Kit.Camera(4.17f, 0, 0.58f).gameObject.AddComponent<MainMenuController>();
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();

        var book = Kit.Obj("Book_Menu");
        // The book waits on its cover until the game plays the opening, which turns the page halfway through.
        Kit.Anim(book, ("BookClosedIdle", 0, null), ("Start_book_menu", 1f, "EventAnimEnded"), ("Close_book_menu", 1f, null), ("BookOpenedIdle", 0, null))
            .AddEvent("Start_book_menu", 0.5f, "MainMenuBookPageMiddlePos");
        book.AddComponent<OnAnimatorEvents>();
        var page = Kit.Obj("List_1", book);
        Kit.Anim(Kit.Obj("Foto")).gameObject.SetActive(false);
        foreach (var n in new[] { "PageSideLeft", "PageSideRight", "SplashPhoto" }) Kit.Obj(n).SetActive(false);
        Kit.Obj("PromoUIBoxAnimated_Right");
        Kit.Obj("LangPanel");
        Kit.Obj("SettingsOverflowHolder");

        var canvas = Kit.Obj("Canvas");
        Kit.Button("ButtonAge2", canvas);
        Kit.Button("ButtonAge5", canvas);
        Kit.Anim(Kit.Obj("2+", canvas));
        Kit.Anim(Kit.Obj("5+", canvas));

        // The map: a photo with a collider per level, its photo slot, its path and its returning photo.
        menu.mas_levelsSequence = new MainMenuController.MenuLevelParams[Levels.Length];
        for (int i = 0; i < Levels.Length; i++)
        {
            string level = "Scene" + Levels[i];
            var photo = Kit.Sprite("Scene_" + Levels[i], page, -6 + i * 1.5f, i % 2 == 0 ? 1.5f : -1.5f, 1.2f, 1.2f);
            Kit.Obj(level + "_photoPos", photo, photo.transform.position.x, photo.transform.position.y).AddComponent<SpriteRenderer>();
            Kit.Obj(level + "_isPhoto", page).AddComponent<SpriteRenderer>().gameObject.SetActive(false);
            var way = Kit.Obj("Way" + level, page);
            for (int s = 0; s < 3; s++) Kit.Obj("p" + s, way).AddComponent<SpriteRenderer>();
            way.AddComponent<MenuWay>();
            menu.mas_levelsSequence[i] = new MainMenuController.MenuLevelParams { goSceneElement = photo };
        }

        Kit.Obj("Way_Pepa", page, -2, -2);
        Kit.Obj("Way_George", page, -1, -2);
        Kit.Obj("Way_mama", page, 1, -2);
        Kit.Obj("Way_papa", page, 2, -2);
        // Pepa's finale clip ends with the animation event that takes the family photo.
        Kit.Anim(Kit.Character("Pepa", PlayerType.pEpa).gameObject, ("peppafinal", 3f, "EventPlayerAnimEnded"));
        Kit.Family(0, 0, 0, null, "George", "Hippo_mama", "Hippo_papa");

        // The side buttons: music, sound, news, settings, the website and the language choice.
        var buttons = canvas.AddComponent<ButtonsInMenu>();
        foreach (var n in new[] { "Music", "Sound", "ButtonNews", "Button_Settings" }) Kit.Button(n, canvas);
        Kit.Button("ButtonWebSite", canvas).onClick.AddListener(buttons.WebSite);
        var panel = Kit.Obj("PanelMenu", canvas);
        Kit.Button("ButtonLanguage", panel);
        foreach (var n in new[] { "ButtonEnglish", "ButtonRussian" })
        {
            var language = Kit.Button(n, panel);
            language.onClick.AddListener(() => buttons.ChangeLanguage(language.gameObject));
        }
        Kit.Obj("LanguageScrollBar", canvas);
    }
}
