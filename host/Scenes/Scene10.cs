using UnityEngine;

/// <summary>Level 10: the family's diving contest. Each diver runs up the springboard and falls into the
/// pool; a swipe in the shown arrow's direction during the dive scores the trick's points.</summary>
public static class Scene10Scene
{
    /// <summary>Scene10's list_Tricks in its order right, left, up, down, tap; Kulbits = 10 + index starts one.</summary>
    public static readonly string[] Tricks = { "Kulbit_Right", "Kulbit_Left", "Kulbit_Up", "Kulbit_Down", "Kulbit_Tap" };

    [Assets]
    public static void Assets()
    {
        Kit.Clips("Sounds/English", 1.5f, "hp-66", "hp-71", "hp-114", "hp-115", "hp-118", "mk-1", "mh-2", "m-7",
            "hp-62", "mh-1", "m-6", "hp-72", "hp-74", "hp-75", "hp-76", "hp-77");
        // Resources/Scene10/TextPoints: the points that fly to the counter.
        var text = EngineHost.Prefab("TextPoints");
        text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
        text.AddComponent<Scene10_Text>();
        Resources.Register("Scene10/TextPoints", text);
    }

    [Scene("Scene10")]
    public static void Build()
    {
        var cam = Kit.Level(5, -6, 0);

        // The HUD on the camera: the turn's score, the target arrow, the tutorial finger and its pause button.
        Kit.Anim(Kit.Label("TextPoints", cam, -8, 4), ("TextBloom", 0.5f, null));
        Kit.Anim(Kit.Obj("TaskRaw", cam, -6, 3), ("TaskRaw", 0, null), ("TaskRawLeft", 0, null),
            ("TaskRawRight", 0, null), ("TaskRawUp", 0, null), ("TaskRawDown", 0, null));
        Kit.Anim(Kit.Obj("Finger", cam, -6, -2), ("Finger", 2f, null));
        Kit.Button("ButtonPauseTutorial").gameObject.SetActive(false);

        // The run-up on y = 0: the tutorial stop, the shout, the springboard and the jump point.
        Kit.Obj("TutorialPoint", null, -5, 0);
        Kit.Obj("TrampPointToAnimTramp", null, 1, 0);
        Kit.Obj("TrampPointToJump", null, 2, 0);
        Kit.Anim(Kit.Obj("Doska", null, 2, -1), ("doska", 0, null), ("tramplin", 0.5f, null));
        Kit.Obj("JoyBase_");
        Kit.Obj("JoyPoint_");
        Kit.Obj("SplashPoint", null, 12, -8);
        Kit.Obj("PointDive", null, 12, 10);

        // The pool: its water (top at y = -8) stops a falling diver, as Water 2D's buoyancy holds one up.
        Kit.Sprite("Water 2D Material (Lower)", null, 15, -18, 60, 20);
        Kit.Obj("Water 2D Material (Upper)", null, 15, -8).AddComponent<SpriteRenderer>();

        // The divers in their turns' order, which is also FindObjectsOfType's (creation) order: Pepa last.
        var divers = Kit.Family(-9, -1, 0, null, "Hippo_mama", "Hippo_papa", "George", "Pepa");
        for (int d = 0; d < divers.Length; d++)
        {
            var pc = divers[d];
            pc.gameObject.AddComponent<EntityPlayer>();
            var anim = pc.GetComponent<Animator>();
            anim.SetState("idle", 0);
            foreach (var trick in Tricks) anim.SetState(trick, 1f, "TrickEnd");
            pc.gameObject.AddComponent<DiverAnimatorController>();
            Kit.Obj("Shout_" + pc.name, null, -3, 0);
            Kit.Obj("AfterFall_" + pc.playerType, null, 22 - 2 * d, -7);
        }

        // The podium, shown at the end.
        Kit.Obj("PedistalBase", null, 30, -3).SetActive(false);
        Kit.Obj("Pos_Cam", null, 30, 0);
        for (int i = 1; i <= 4; i++)
        {
            Kit.Obj("PedistalPos_" + i, null, 27 + i * 1.5f, -1 - i * 0.5f);
            Kit.Label("TextPoints_" + i, null, 27 + i * 1.5f, -3);
        }

        // Scene10 on the camera, with its inspector values set before it wakes.
        cam.SetActive(false);
        var scene = cam.AddComponent<Scene10>();
        for (int i = 0; i < Tricks.Length; i++) scene.list_Tricks.Add(new TrickDescription { trickName = Tricks[i], id = 10 + i });
        scene.spritePlayButton = new Sprite();
        cam.SetActive(true);
    }
}

/// <summary>Host-only: plays the part of a diver's animator controller. A new Kulbits value that names a
/// trick plays the trick's state; the state's end event (TrickEnd) returns to flying.</summary>
public class DiverAnimatorController : MonoBehaviour
{
    Animator anim;
    int kulbits;

    void Awake() { anim = GetComponent<Animator>(); }

    void Update()
    {
        int k = anim.GetInteger("Kulbits");
        if (k == kulbits) return;
        kulbits = k;
        if (k >= 10 && k < 10 + Scene10Scene.Tricks.Length) anim.Play(Scene10Scene.Tricks[k - 10]);
    }

    void TrickEnd() { anim.Play("fly"); }
}
