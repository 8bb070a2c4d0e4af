/*
 * Builds the volleyball match in code and registers its sound clips. Build creates the ball, then
 * a GameController holding VolleyballController, MenuController and SceneValleyController. It then
 * fills in the Interface, both teams, the pause and win panels, the HUD, the crab, effects, clouds
 * and the menu's objects. The GameController stays inactive while these references are assigned
 * and is switched on only as the last step, so its components wake with every field already set.
 * Team members come from Member, and private fields are written through Set by reflection.
 */
using System.Reflection;
using Assets._Scripts.Game;
using Assets._Scripts.Game.Panels;
using Assets._Scripts.Game.Ui;
using Assets._Scripts.Menu;
using UnityEngine;

/// <summary>The volleyball match: Pepa's family (left, tapped) against the computer Dolphins (right),
/// the ball, the HUD with the pause button and the skill button, the panels, the crab, clouds and countdown.</summary>
public static class Scene11ValleyBallScene
{
    /// <summary>
    /// Each name becomes one PepasFamilyMember, in this order in ui.PepasFamily, and the array
    /// length sets how many are built.
    /// </summary>
    public static readonly string[] Family = { "Pepa", "George", "Mama", "Papa" };
    public static readonly string[] Dolphins = { "Dolphin1", "Dolphin2", "Dolphin3" };

    [Assets]
    public static void Sounds() =>
        Kit.Clips("Sounds/CommonSounds", 0.5f, "gip1", "gip2", "gip3", "delw1", "delw2", "delw3", "missball", "again", "count", "menu2");

    [Scene("Scene11ValleyBall")]
    public static void Build()
    {
        var camera = Kit.Camera();
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();

        var ball = Kit.Obj("Ball", null, 0, 7).AddComponent<Ball>();
        ball.gameObject.AddComponent<SpriteRenderer>();
        Kit.Anim(ball.gameObject, ("rebound", 0.3f, null));
        ball._shadow = Kit.Obj("BallShadow").AddComponent<SpriteRenderer>();

        // The controllers wake once every reference is set, as a saved scene's objects do.
        var game = Kit.Obj("GameController");
        // Deactivating before the AddComponent calls defers the controllers' Awake and OnEnable
        // until the SetActive(true) at the end of Build. Moving this line below them would let
        // them wake with null references.
        game.SetActive(false);
        var volleyball = game.AddComponent<VolleyballController>();
        var menu = game.AddComponent<MenuController>();
        game.AddComponent<SceneValleyController>();

        var ui = Kit.Obj("Interface").AddComponent<Assets._Scripts.Game.Interface>();
        volleyball._Interface = ui.gameObject;
        ui.Ball = ball;
        ui.MainCamera = camera;
        ui.PepasFamily = new PepasFamilyMember[Family.Length];
        for (int i = 0; i < Family.Length; i++)
        {
            // Members stand 1.5 apart from x = -7: -7, -5.5, -4 and -2.5 for the four names.
            var member = Member<PepasFamilyMember>(Family[i], -7 + i * 1.5f);
            member.schelk_effect = Kit.Anim(Kit.Obj("schelk", member.gameObject));
            ui.PepasFamily[i] = member;
        }
        ui.Dolphins = new DolphinsFamilyMember[Dolphins.Length];
        // Dolphins stand 2 apart from x = 2.5: 2.5, 4.5 and 6.5.
        for (int i = 0; i < Dolphins.Length; i++) ui.Dolphins[i] = Member<DolphinsFamilyMember>(Dolphins[i], 2.5f + i * 2);

        // The pause panel's content shows while it is open: score, play/restart and menu buttons.
        var pause = Kit.Obj("PausePanel").AddComponent<PausePanel>();
        var content = Kit.Obj("PauseContent", pause.gameObject);
        pause.ScoreText = Kit.Text("PauseScore", content);
        var play = Kit.Button("ButtonPlayRestart", content);
        play.onClick.AddListener(pause.OnPlayRestart_ButtonClick);
        pause.PlayRestartButton = play.GetComponent<UnityEngine.UI.Image>();
        pause.ButtonSprites = new[] { new Sprite { name = "restart" }, new Sprite { name = "play" } };
        Kit.Button("ButtonMainMenu", content).onClick.AddListener(pause.OnMenu_ButtonClick);
        content.SetActive(false);
        ui.PausePanel = pause;
        var win = Kit.Obj("WinPanel").AddComponent<WinPanel>();
        win.Text = Kit.Text("WinText", win.gameObject);
        ui.WinPanel = win;

        // The in-game HUD: score, pause button, Pepa's Speed skill, the Dolphins' skill panel.
        var hud = Kit.Obj("PanelInGame");
        ui.UiScoreText = Kit.Text("UiScoreText", hud);
        var pauseButton = Kit.Sprite("PauseButton", hud, 7.5f, 4, 1, 1);
        ui.PauseButton = pauseButton.AddComponent<Assets._Scripts.All.Abstract.Button>();
        // The collider is looked up when the button is clicked, not while the scene is built.
        ui.PauseButton.OnClick.AddListener(() => pause.ShowPanel(pauseButton.GetComponent<BoxCollider2D>()));
        var skill = Kit.Button("SkillSpeed", hud);
        var skillButton = skill.gameObject.AddComponent<UiSkillButton>();
        skillButton.SkillButton = skill;
        skillButton.SkillImage = skill.GetComponent<UnityEngine.UI.Image>();
        skillButton.ParticleSystem = Kit.Obj("SkillParticle", skill.gameObject).AddComponent<ParticleSystem>();
        skillButton.Efect = Ball.Efects.Speed;
        skillButton.Player = 1;
        // _time is not reachable as a public field here, so it is written through Set.
        Set(skillButton, "_time", 5f);
        skill.onClick.AddListener(skillButton.Enable);
        hud.AddComponent<Ui>().DolphinSkisl = Kit.Obj("DolphinSkills", hud);

        volleyball._krab = Kit.Obj("Krab", null, 0, -4).AddComponent<C_Krab>();
        volleyball._krab._animator = Kit.Anim(volleyball._krab.gameObject, ("gol", 1f, null));
        volleyball._effects = Kit.Obj("Effects");
        // Two particle children, Fireworks0 and Fireworks1, under the Effects object.
        for (int i = 0; i < 2; i++) Kit.Obj("Fireworks" + i, volleyball._effects).AddComponent<ParticleSystem>();
        volleyball._tutor = Kit.Obj("TutorialHand").AddComponent<C_Tuturial>();
        volleyball._tutor.gameObject.SetActive(false);
        volleyball.isFirsHit = true;

        var clouds = Kit.Obj("Clouds");
        Kit.Obj("CloudLeft", clouds, -4, 0).AddComponent<SpriteRenderer>();
        Kit.Obj("CloudRight", clouds, 4, 0).AddComponent<SpriteRenderer>();
        menu._clouds = clouds.AddComponent<C_CloudEffect>();
        menu._text = Kit.Obj("TextEffect").AddComponent<C_TextEffect>();
        menu._text._text = menu._text.gameObject.AddComponent<UnityEngine.UI.Text>();
        var menuInterface = Kit.Obj("MenuInterface").AddComponent<Assets._Scripts.Menu.Interface>();
        // An empty array rather than null, so the menu interface gets a list with no buttons.
        menuInterface.Buttons = new Assets._Scripts.All.Abstract.Button[0];
        var exit = Kit.Obj("ExitPanel");
        // The exit panel is off while ExitPanel and its Text are added, so ExitPanel wakes only
        // after the reactivation below, with Text already set.
        exit.SetActive(false);
        menuInterface.ExitPanel = exit.AddComponent<ExitPanel>();
        menuInterface.ExitPanel.Text = exit.AddComponent<UnityEngine.UI.Text>();
        exit.SetActive(true);
        menu.Interface = menuInterface;
        // The menu's music player (MenuController's easy start): its own source and one on its first child.
        var melody = Kit.Obj("Melody");
        // Both AudioSources are added before C_MelodyController because this object is active and
        // the controller wakes as soon as it is added.
        melody.AddComponent<AudioSource>();
        Kit.Obj("MelodyLayer", melody).AddComponent<AudioSource>();
        melody.AddComponent<C_MelodyController>();

        // The three controllers on GameController wake here, after every reference above is
        // assigned.
        game.SetActive(true);
    }

    /// <summary>A team member: blank art with a collider to tap, its body Animator (child 0), the select
    /// effect (hidden), the point the ball flies to and the point where it lands on a miss.</summary>
    static T Member<T>(string name, float x) where T : Player
    {
        var go = Kit.Sprite(name, null, x, -1, 1, 2);
        var body = Kit.Anim(Kit.Obj("body", go, x, -1), ("Catch", 0.5f, null), ("Fall", 0.5f, null), ("прыжок", 0.5f, null));
        var member = go.AddComponent<T>();
        // _animator is written through Set, which also finds a field declared on a base type such
        // as Player.
        Set(member, "_animator", body);
        member._effect = Kit.Anim(Kit.Obj("SelectEffect", go, x, -1));
        // The select effect is built hidden under the member.
        member._effect.gameObject.SetActive(false);
        // TargetPos sits 0.5 above the origin and FallPos 3.5 below it, both at the member's x.
        member.TargetPos = Kit.Obj("TargetPos", go, x, 0.5f).transform;
        member.FallPos = Kit.Obj("FallPos", go, x, -3.5f).transform;
        return member;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Set walks from the runtime type up through its base types with DeclaredOnly, because a
        // private field declared on a base class is not returned when looking on the derived type.
        // The first type that declares the name wins. If no type declares it, the loop ends and
        // nothing is set.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
    }
}
