// NOT part of Unity's API: the one extra entry point of this stand-in, for the host program and the tests.
// It holds the scene registry and the frame loop that plays Unity's part: it sends the script messages
// (by reflection, most-derived declaration only, any visibility: Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy; never Reset; OnGUI is not sent), resumes coroutines, calls Invokes,
// destroys objects at the end of the frame and loads scenes; input and the trace go through it too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameStep = 1 / 30f;

		/// <summary>Every trace line: "load Scene", "sound clip", "log text", "url address".</summary>
		public static event Action<string> OnTrace;

		public static void Emit(string line)
		{
			if (OnTrace != null) OnTrace(line);
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static int frame;

		static readonly Dictionary<string, KeyValuePair<string, Action>> scenes =
			new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		static string pendingScene;
		static bool inFrame, loading;
		// True while a scene's builder runs: as in a Unity scene load, every object of the scene exists
		// before any Awake, so AddComponent and SetActive wake nothing until the builder has returned.
		internal static bool building;

		public static string ActiveScene { get; private set; } = "";

		/// <summary>Destroys every object, clears invokes, coroutines, time, input and trace listeners,
		/// seeds Random, reloads PlayerPrefs and clears Resources. The scene registry is kept.</summary>
		public static void Reset(int seed)
		{
			inFrame = loading = building = false;
			pendingScene = null;
			try
			{
				foreach (var go in objects.ToArray())
					if (go.transform.parent == null) Object.DestroyNow(go);
			}
			finally
			{
				objects.Clear();
				destroyQueue.Clear();
				Coroutine.running.Clear();
				MonoBehaviour.invokes.Clear();
				Time.now = 0;
				Time.deltaTime = 0f;
				Time.timeScale = 1f;
				frame = 0;
				ActiveScene = "";
				OnTrace = null;
				Input.Clear();
				Random.Seed(seed);
				PlayerPrefs.Reload();
				Resources.Clear();
			}
		}

		/// <summary>host-only: a GameObject outside every scene, as a prefab asset is: not found, not sent
		/// messages, kept across loads; Instantiate makes live copies of it. Children parented to it are too
		/// (parent them before adding their components, or those wake as scene objects).</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Outside a frame at once; during a frame (or a scene build) at the end of the frame.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene registered as " + name);
			if (inFrame || loading) pendingScene = name;
			else Switch(name);
		}

		static void Switch(string name)
		{
			var scene = scenes[name];
			loading = true;
			try
			{
				foreach (var go in objects.ToArray())
					if (go.transform.parent == null && !go.keep && !go.asset) Object.DestroyNow(go);
				destroyQueue.RemoveAll(d => !d.Key);
				ActiveScene = scene.Key;
				Emit("load " + scene.Key);
				building = true;
				try { scene.Value(); }
				finally { building = false; }
				foreach (var go in objects.ToArray()) go.Wake();
			}
			finally
			{
				loading = false;
			}
		}

		// ---- the frame loop ----

		/// <summary>One frame: input, Start for new scripts, Update, coroutines, Invokes, LateUpdate,
		/// end of frame (WaitForEndOfFrame, Destroy, a scene load asked for).</summary>
		public static void Step()
		{
			inFrame = true;
			try
			{
				frame++;
				Time.deltaTime = FrameStep * Time.timeScale;
				Time.now += Time.deltaTime;
				Input.NextFrame();
				foreach (var c in Live())
				{
					if (c.started || !Ticks(c) || Dying(c)) continue;
					c.started = true;
					var routine = Send(c, "Start") as IEnumerator;
					if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
				}
				foreach (var c in Live())
					if (c.started && Ticks(c)) Send(c, "Update");
				Coroutine.Resume(false);
				MonoBehaviour.RunInvokes();
				foreach (var c in Live())
					if (c.started && Ticks(c)) Send(c, "LateUpdate");
				Coroutine.Resume(true);
				foreach (var d in destroyQueue.ToArray())
				{
					if (d.Value > Time.time + 1e-5f) continue;
					destroyQueue.Remove(d);
					Object.DestroyNow(d.Key);
				}
			}
			finally
			{
				inFrame = false;
			}
			if (pendingScene != null)
			{
				var name = pendingScene;
				pendingScene = null;
				Switch(name);
			}
		}

		public static void Run(float seconds)
		{
			double end = Time.now + seconds;
			while (Time.now + 1e-5 < end) Step();
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			double end = Time.now + maxSeconds;
			while (!done())
			{
				if (Time.now + 1e-5 >= end) return false;
				Step();
			}
			return true;
		}

		// ---- input ----

		/// <summary>Pointer state (screen pixels) for the next Step, which derives the Down/Up edges.</summary>
		public static void Pointer(Vector3 screenPos, bool pressed)
		{
			Input.nextPosition = screenPos;
			Input.nextPressed = pressed;
		}

		/// <summary>The key is held and pressed down during the next Step only.</summary>
		public static void Key(KeyCode key) { Input.nextKeys.Add(key); }

		// ---- messages ----

		// The components of the active objects, as they are now.
		static List<Component> Live()
		{
			var list = new List<Component>();
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.components);
			return list;
		}

		static bool Ticks(Component c)
		{
			return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && Behaviour.IsEnabled(c);
		}

		// Destroyed during this frame (e.g. in its own Awake), so it never starts.
		static bool Dying(Component c)
		{
			if (c.dying) return true;
			for (var t = c.transform; t != null; t = t.parentTransform)
				if (t.gameObject.dying) return true;
			return false;
		}

		// Stops what belongs to a destroyed component.
		internal static void Forget(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null) return;
			Coroutine.StopAll(mb);
			mb.CancelInvoke();
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Calls the named method if the component's class declares one (with no parameter or one).</summary>
		internal static object Send(Component c, string message, object arg = null)
		{
			var m = FindMethod(c.GetType(), message);
			return m == null ? null : Call(c, m, arg);
		}

		// As Unity does, an exception thrown by a script is logged (a trace line) and the game goes on.
		internal static object Call(Component c, MethodInfo m, object arg)
		{
			var args = m.GetParameters().Length == 0 ? null : new[] { arg };
			try { return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Exception(e, c.GetType().Name + "." + m.Name); return null; }
		}

		internal static void Exception(Exception e, string where)
		{
			Emit("exception " + e.GetType().Name + ": " + e.Message + " at " + where);
		}

		// The most-derived declaration of the name, any visibility; the engine's base classes excluded.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
						found = m;
			methods[key] = found;
			return found;
		}
	}
}
