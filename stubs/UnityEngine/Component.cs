// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour; not the real Unity engine.
// MonoBehaviour holds the script's coroutines and Invokes; they end when it is destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		/// <summary>Toggling sends OnEnable/OnDisable when the object is active; coroutines keep running.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal static bool IsEnabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).isEnabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		// A pending Invoke: the method name and the game time it is due.
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
		}

		internal static readonly List<Invocation> invokes = new List<Invocation>();

		/// <summary>Runs the routine up to its first yield at once; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		/// <summary>Starts the named coroutine method; the argument is passed only if the method takes one.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = EngineHost.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)EngineHost.Call(this, m, value);
			return Begin(routine, methodName);
		}

		Coroutine Begin(IEnumerator routine, string method)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return new Coroutine(this, routine, method);
		}

		public void StopCoroutine(IEnumerator routine) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this) && c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this) && c == routine); }
		public void StopCoroutine(string methodName) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this) && c.method == methodName); }
		public void StopAllCoroutines() { Coroutine.StopAll(this); }

		/// <summary>Calls the named method after time seconds (even while disabled).</summary>
		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Invocation { owner = this, method = methodName, at = Time.time + time });
		}

		public void CancelInvoke() { invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }

		// The frame loop: calls the Invokes that are due.
		internal static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.time + 1e-5f || !invokes.Remove(i)) continue;
				if (!i.owner.destroyed) EngineHost.Send(i.owner, i.method);
			}
		}
	}
}
