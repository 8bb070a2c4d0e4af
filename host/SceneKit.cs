// The host's scene kit: what Unity's editor and scene files would hold. Scene builders (host/Scenes/*.cs)
// create the objects a scene's scripts look up, with blank art (a SpriteRenderer and a collider of a
// plain size) and silent named clips; the runner plays the command-line actions on the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a static method that builds the named scene.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
    public readonly string Name;
    public SceneAttribute(string name) { Name = name; }
}

/// <summary>Marks a static method that registers Resources assets (clips, prefabs) for the whole run:
/// they are all registered after each engine reset, before the first scene loads, as Unity ships them.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class AssetsAttribute : Attribute { }

public static class Kit
{
    /// <summary>Registers every [Scene] builder of the host with the engine and every [Assets] set.</summary>
    public static void RegisterScenes()
    {
        foreach (var m in typeof(Kit).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)))
        {
            foreach (var a in m.GetCustomAttributes<SceneAttribute>())
                EngineHost.RegisterScene(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
            if (m.GetCustomAttribute<AssetsAttribute>() != null) m.Invoke(null, null);
        }
    }

    /// <summary>A fresh engine (seeded) with all scenes registered and the named scene loaded;
    /// returns the trace lines of the run, which grow as it goes.</summary>
    public static List<string> Start(string scene, int seed = 1, Action<string> echo = null)
    {
        EngineHost.Reset(seed);
        var lines = new List<string>();
        EngineHost.OnTrace += lines.Add;
        if (echo != null) EngineHost.OnTrace += echo;
        RegisterScenes();
        EngineHost.LoadScene(scene);
        return lines;
    }

    // ---- objects -------------------------------------------------------------------------------------

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object with blank art: a SpriteRenderer and a box collider of w x h world units.</summary>
    public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float w = 1, float h = 1) =>
        Art(Obj(name, parent, x, y), w, h);

    /// <summary>Blank art on an object (a prefab, say): a SpriteRenderer and a box collider of w x h world units.</summary>
    public static GameObject Art(GameObject go, float w = 1, float h = 1)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    /// <summary>The main camera, orthographic at (x, y, -10).</summary>
    public static Camera Camera(float size = 5, float x = 0, float y = 0, string name = "Main Camera")
    {
        var go = Obj(name, null, x, y);
        go.transform.position = new Vector3(x, y, -10);
        go.tag = "MainCamera";
        var cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = size;
        return cam;
    }

    /// <summary>An Animator whose states end after a length and send an animation event.</summary>
    public static Animator Anim(GameObject go, params (string state, float length, string endMessage)[] states)
    {
        var anim = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        foreach (var s in states) anim.SetState(s.state, s.length, s.endMessage);
        return anim;
    }

    public static AudioClip Clip(string name, float length = 1f) =>
        AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);

    /// <summary>Silent clips registered under a Resources folder, e.g. Clips("Sounds/English", 2, "hp-1").</summary>
    public static void Clips(string folder, float length, params string[] names)
    {
        foreach (var n in names) Resources.Register(folder + "/" + n, Clip(n, length));
    }

    public static UnityEngine.UI.Button Button(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<UnityEngine.UI.Image>();
        return go.AddComponent<UnityEngine.UI.Button>();
    }

    public static UnityEngine.UI.Text Text(string name, GameObject parent = null)
    {
        return Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
    }

    /// <summary>A family member or other character: blank art, an Animator and its PlayerController.</summary>
    public static PlayerController Character(string name, PlayerType type, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = Sprite(name, parent, x, y, 1, 2);
        go.AddComponent<Animator>();
        var pc = go.AddComponent<PlayerController>();
        pc.playerType = type;
        return pc;
    }

    /// <summary>Family members in a row on y, from x by dx, created in the order named (Pepa's object is
    /// "Peppa" in Scene8).</summary>
    public static PlayerController[] Family(float x, float dx, float y, GameObject parent, params string[] names) =>
        names.Select((n, i) => Character(n, n.StartsWith("Pep") ? PlayerType.pEpa : n == "George" ? PlayerType.george
            : n == "Hippo_mama" ? PlayerType.mama : PlayerType.pApa, x + i * dx, y, parent)).ToArray();

    /// <summary>What every level holds: the sound controller (first, so its Start loads the voice clips before
    /// the scene script talks), the main camera and the in-game HUD. Returns the camera's object.</summary>
    public static GameObject Level(float size = 5, float x = 0, float y = 0)
    {
        Obj("SoundEffects").AddComponent<SoundEffectsController>();
        var cam = Camera(size, x, y).gameObject;
        GameButtons();
        return cam;
    }

    /// <summary>A 3D text (TextMesh with its renderer).</summary>
    public static GameObject Label(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<TextMesh>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>The customer's thought cloud (Scene7, Scene12), hidden: its opening clip shows the wanted
    /// thing at CloudEntityPos, its closing clip hides it.</summary>
    public static void Cloud(float x, float y)
    {
        var cloud = Obj("cloud1_ctrlr_", null, x, y);
        Obj("CloudEntityPos", cloud, x, y);
        Anim(cloud, ("cloud_start", 0.5f, "Scene7_CloudOpened"), ("cloud_finish", 0.5f, "Scene7_CloudFinish"));
        cloud.AddComponent<OnAnimatorEvents>();
        cloud.AddComponent<CloudAnimatorController>();
        cloud.SetActive(false);
    }

    /// <summary>The in-game HUD every level holds: sound, exit and menu buttons (ButtonsInGame).</summary>
    public static void GameButtons()
    {
        var canvas = Obj("Canvas");
        Button("ButtonSound", canvas);
        Obj("SoundOn", canvas).AddComponent<UnityEngine.UI.Image>();
        Obj("SoundOff", canvas).AddComponent<UnityEngine.UI.Image>();
        Button("ButtonExit", canvas);
        Button("ButtonMenu", canvas);
        Anim(Obj("Menu", canvas));
        canvas.AddComponent<ButtonsInGame>();
    }

    // ---- actions -------------------------------------------------------------------------------------

    /// <summary>An active object by exact name, waiting up to maxWait seconds for it to appear.</summary>
    public static GameObject Wait(string name, float maxWait = 30)
    {
        GameObject go = null;
        EngineHost.RunUntil(() => (go = GameObject.Find(name)) != null, maxWait);
        if (go == null) throw new InvalidOperationException("no active object named " + name);
        return go;
    }

    /// <summary>An active object by exact name that a touch at its own spot reaches, waiting up to maxWait
    /// seconds for one: the spot is on the screen, and the top 2D collider there (as Physics2D.Raycast picks
    /// it) or the nearest 3D box on the camera's ray is its own; an object with no collider is a plain spot.</summary>
    public static GameObject Reach(string name, float maxWait = 30)
    {
        GameObject go = null;
        EngineHost.RunUntil(() => (go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .FirstOrDefault(g => g.name == name && Reaches(g))) != null, maxWait);
        if (go == null) throw new InvalidOperationException("no active object named " + name + " that a touch reaches");
        return go;
    }

    static bool Reaches(GameObject go)
    {
        Vector3 screen = ScreenOf(go);
        if (screen.x < 0 || screen.x > Screen.width || screen.y < 0 || screen.y > Screen.height) return false;
        var cam = UnityEngine.Camera.main;
        if (go.GetComponent<Collider2D>() != null)
            return Physics2D.Raycast(cam.ScreenToWorldPoint(screen), Vector2.zero).collider?.gameObject == go;
        if (go.GetComponent<BoxCollider>() != null)
            return Physics.Raycast(cam.ScreenPointToRay(screen), out var hit) && hit.collider.gameObject == go;
        return true;
    }

    /// <summary>The screen point over an object: its collider's centre, else its position.</summary>
    public static Vector3 ScreenOf(GameObject go)
    {
        Vector3 world = go.transform.position;
        var box = go.GetComponent<BoxCollider2D>();
        if (box != null) world = go.transform.position + (Vector3)Vector2.Scale(box.offset, go.transform.lossyScale);
        var circle = go.GetComponent<CircleCollider2D>();
        if (circle != null) world = go.transform.position + (Vector3)Vector2.Scale(circle.offset, go.transform.lossyScale);
        return UnityEngine.Camera.main.WorldToScreenPoint(world);
    }

    public static void Tap(string name) => TapAt(ScreenOf(Reach(name)));

    public static void TapAt(Vector3 screen)
    {
        EngineHost.Pointer(screen, true);
        EngineHost.Step();
        EngineHost.Pointer(screen, false);
        EngineHost.Step();
    }

    /// <summary>Presses at one point, moves in steps to the other, and releases there.</summary>
    public static void DragScreen(Vector3 from, Vector3 to, int steps = 10)
    {
        EngineHost.Pointer(from, true);
        EngineHost.Step();
        for (int i = 1; i <= steps; i++)
        {
            EngineHost.Pointer(Vector3.Lerp(from, to, i / (float)steps), true);
            EngineHost.Step();
        }
        EngineHost.Pointer(to, false);
        EngineHost.Step();
    }

    public static void Drag(string from, string to) => DragScreen(ScreenOf(Reach(from)), ScreenOf(Reach(to)));

    public static void Swipe(string direction)
    {
        var c = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        var d = direction switch
        {
            "up" => new Vector3(0, 250, 0),
            "down" => new Vector3(0, -250, 0),
            "left" => new Vector3(-250, 0, 0),
            "right" => new Vector3(250, 0, 0),
            _ => throw new ArgumentException("swipe up|down|left|right, not " + direction)
        };
        DragScreen(c - d / 2, c + d / 2, 5);
    }

    public static void Press(string name)
    {
        var button = Wait(name).GetComponent<UnityEngine.UI.Button>();
        if (button == null) throw new InvalidOperationException(name + " has no UI Button");
        if (button.interactable) button.onClick.Invoke();
        EngineHost.Step();
    }

    public static void Key(string key)
    {
        EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
        EngineHost.Step();
    }

    /// <summary>Runs one command-line action at args[i]; returns how many words it took.</summary>
    public static int Act(string[] args, int i)
    {
        switch (args[i])
        {
            case "tap": Tap(args[i + 1]); return 2;
            case "drag": Drag(args[i + 1], args[i + 2]); return 3;
            case "swipe": Swipe(args[i + 1]); return 2;
            case "press": Press(args[i + 1]); return 2;
            case "key": Key(args[i + 1]); return 2;
            case "wait": EngineHost.Run(float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture)); return 2;
            default: throw new ArgumentException("unknown action " + args[i]);
        }
    }
}

/// <summary>Host-only: the cloud's animator controller. Unity's Animator starts its default state (the
/// cloud opening) each time its object is enabled.</summary>
public class CloudAnimatorController : MonoBehaviour
{
    void OnEnable() { GetComponent<Animator>().Play("cloud_start"); }
}
