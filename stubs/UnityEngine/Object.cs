// Stand-in for UnityEngine.Object; not the real Unity engine. A destroyed object compares equal to null
// and converts to false; Destroy takes effect at the end of the frame; Instantiate copies a whole
// hierarchy with its components, pointing references inside the copy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = --lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return (other == null || other is Object) && this == other as Object; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			// Any two dead or null objects compare equal here, even two distinct destroyed ones;
			// Unity compares two non-null references by instance ID, so there those two differ.
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// ---- destruction ----

		/// <summary>Destroys the object at the end of this frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!Alive(obj)) return;
			if (t <= 0f) obj.dying = true;
			EngineHost.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal bool dying;

		// Destroys at once: OnDisable and OnDestroy run, children go with their parent.
		internal static void DestroyNow(Object obj)
		{
			if (!Alive(obj)) return;
			var go = obj as GameObject;
			// Unity refuses to destroy a Transform and logs an error; here a Transform stands for
			// its GameObject, which is destroyed whole.
			if (obj is Transform) go = ((Transform)obj).gameObject;
			if (go != null)
			{
				GameObject.SetActiveState(go, () => go.destroying = true);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.Kill();
			}
			else if (obj is Component c)
			{
				if (c.awoken && c.gameObject.activeInHierarchy && Behaviour.IsEnabled(c)) EngineHost.Send(c, "OnDisable");
				c.gameObject.components.Remove(c);
				if (c.awoken) EngineHost.Send(c, "OnDestroy");
				c.destroyed = true;
				EngineHost.Forget(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>Keeps the object's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		// ---- finding ----

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			var all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var all = FindObjectsOfType(typeof(T));
			var result = new T[all.Length];
			Array.Copy(all, result, all.Length);
			return result;
		}

		/// <summary>Objects of the type on active GameObjects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var result = new List<Object>();
			foreach (var go in EngineHost.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}

		// ---- instantiation ----

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject or a Component can be copied here, and any other Object fails this
			// cast; Unity's Instantiate also clones other Objects such as a ScriptableObject.
			var source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			GameObject.SetActiveState(copy, () => copy.building = false);
			return (Object)map[original];
		}

		// The copied objects and components, unawakened until the whole copy is filled in.
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.building = true;
			go.self = source.activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				if (c is Behaviour) ((Behaviour)cc).isEnabled = ((Behaviour)c).isEnabled;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in source.transform.children)
			{
				var cgo = CopyTree(child.gameObject, map);
				cgo.building = false;
				cgo.transform.parentTransform = go.transform;
				go.transform.children.Add(cgo.transform);
				cgo.transform.localPosition = child.localPosition;
				cgo.transform.localRotation = child.localRotation;
				cgo.transform.localScale = child.localScale;
			}
			return go;
		}

		// Copies the fields a component type declares (the engine's own base classes excluded).
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			// Every instance field is copied, private and [NonSerialized] ones and dictionaries
			// included; Unity's Instantiate copies only serialized fields and leaves the rest at
			// the values a new instance gets.
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// Engine objects inside the copy map to their copies; lists, arrays, dictionaries and
		// serializable classes are copied, so the copy shares none of them with the original.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			var t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate || v is MemberInfo) return v;
			if (v is Array a)
			{
				var arr = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = arr;
				for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
				return arr;
			}
			if (t.IsGenericType && v is IDictionary dict)
			{
				var d = (IDictionary)Activator.CreateInstance(t);
				map[v] = d;
				foreach (DictionaryEntry e in dict) d[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return d;
			}
			var add = t.IsGenericType ? t.GetMethod("Add", t.GetGenericArguments()) : null;
			if (add != null && v is IEnumerable items)
			{
				var l = Activator.CreateInstance(t);
				map[v] = l;
				foreach (var item in items) add.Invoke(l, new[] { CopyValue(item, map) });
				return l;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly) return v;
			var copy = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = copy;
			CopyFields(v, copy, t, map);
			return copy;
		}
	}
}
