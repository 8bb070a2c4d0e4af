// Stand-in for UnityEngine.GameObject; not the real Unity engine. A scene object with a Transform and
// components; AddComponent runs Awake and OnEnable at once when the object is active in the hierarchy,
// else when it is first activated; SetActive sends OnEnable/OnDisable down the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, asset, building, destroying;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!self || asset || building || destroying || destroyed) return false;
				var p = transform.parentTransform;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (self != value) SetActiveState(this, () => self = value);
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in EngineHost.objects)
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !EngineHost.building)
			{
				c.awoken = true;
				EngineHost.Send(c, "Awake");
				if (activeInHierarchy && Behaviour.IsEnabled(c)) EngineHost.Send(c, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Components on this object and its descendants, depth first; inactive ones only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (var c in go.components)
				if (c is T t) result.Add(t);
			foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, result);
		}

		// ---- messages ----

		/// <summary>Calls the named method on every script of this object that has it (active objects only).</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) EngineHost.Send(c, methodName, value);
		}

		// ---- activation ----

		// Applies a change that may alter activeInHierarchy in go's subtree, then sends Awake/OnEnable to
		// what became active and OnDisable to what became inactive (its coroutines stop).
		internal static void SetActiveState(GameObject go, Action change)
		{
			var list = new List<GameObject>();
			Subtree(go, list);
			var before = new bool[list.Count];
			for (int i = 0; i < list.Count; i++) before[i] = list[i].activeInHierarchy;
			change();
			for (int i = 0; i < list.Count; i++)
			{
				bool now = list[i].activeInHierarchy;
				if (before[i] && !now) list[i].Deactivated();
				else if (!before[i] && now) list[i].Activated();
			}
		}

		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (var child in go.transform.children) Subtree(child.gameObject, list);
		}

		void Activated()
		{
			if (EngineHost.building) return;
			foreach (var c in components.ToArray())
			{
				if (!activeInHierarchy) return;
				if (c.destroyed) continue;
				if (!c.awoken)
				{
					c.awoken = true;
					EngineHost.Send(c, "Awake");
				}
				if (activeInHierarchy && !c.destroyed && Behaviour.IsEnabled(c)) EngineHost.Send(c, "OnEnable");
			}
		}

		// After a scene build: Awake and OnEnable for the components that have not woken yet.
		internal void Wake()
		{
			foreach (var c in components.ToArray())
			{
				if (!activeInHierarchy) return;
				if (c.destroyed || c.awoken) continue;
				c.awoken = true;
				EngineHost.Send(c, "Awake");
				if (activeInHierarchy && !c.destroyed && Behaviour.IsEnabled(c)) EngineHost.Send(c, "OnEnable");
			}
		}

		void Deactivated()
		{
			foreach (var c in components.ToArray())
			{
				if (c.awoken && !c.destroyed && Behaviour.IsEnabled(c)) EngineHost.Send(c, "OnDisable");
				if (c is MonoBehaviour) Coroutine.StopAll((MonoBehaviour)c);
			}
		}

		// OnDestroy for the components that woke, then the children; all leave the scene.
		internal void Kill()
		{
			foreach (var c in components.ToArray())
			{
				if (c.awoken) EngineHost.Send(c, "OnDestroy");
				c.destroyed = true;
				EngineHost.Forget(c);
			}
			foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
			EngineHost.objects.Remove(this);
			destroyed = true;
		}
	}
}
