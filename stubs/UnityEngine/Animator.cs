// Stand-in for Unity's Animator; not the real UnityEngine. No clips play: the host gives a state a
// length and the names of the methods its animation events call (SetState, AddEvent); the Animator
// counts the state's time on the frame loop and sends each message when the state reaches its time.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;

		public bool IsName(string name)
		{
			return this.name != null && (name == this.name || name == "Base Layer." + this.name);
		}

		public int shortNameHash { get { return Animator.StringToHash(name ?? ""); } }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;

		readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		readonly Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();

		string state;
		float stateTime;
		int eventsSent;
		bool stopped;

		// host-only, not Unity's: the state lasts `length` seconds, then gameObject.SendMessage(endMessage)
		// runs once (Unity's animation event). The first state given is the one playing from the start.
		public void SetState(string state, float length, string endMessage = null)
		{
			lengths[state] = length;
			if (endMessage != null) AddEvent(state, length, endMessage);
			if (this.state == null) Play(state);
		}

		// host-only, not Unity's: `time` seconds into the state, gameObject.SendMessage(message) runs once.
		public void AddEvent(string state, float time, string message)
		{
			List<KeyValuePair<float, string>> list;
			if (!events.TryGetValue(state, out list)) events[state] = list = new List<KeyValuePair<float, string>>();
			list.Add(new KeyValuePair<float, string>(time, message));
			list.Sort((a, b) => a.Key.CompareTo(b.Key));
		}

		// With the default normalizedTime the state already playing is not restarted.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			stopped = false;
			if (stateName == state && float.IsNegativeInfinity(normalizedTime)) return;
			state = stateName;
			stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(stateName);
			eventsSent = 0;
		}

		public void Stop() { stopped = true; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = state };
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetTrigger(string name) { triggers.Add(name); }

		// Hash of a state or parameter name (FNV-1a; Unity's own hash differs, callers only compare).
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return (int)h;
			}
		}

		float Length(string s)
		{
			float l;
			return s != null && lengths.TryGetValue(s, out l) ? l : 0f;
		}

		void Update()
		{
			if (state == null || stopped) return;
			stateTime += Time.deltaTime * speed;
			List<KeyValuePair<float, string>> list;
			if (!events.TryGetValue(state, out list)) return;
			for (string playing = state; state == playing && eventsSent < list.Count && stateTime >= list[eventsSent].Key; )
				gameObject.SendMessage(list[eventsSent++].Value);
		}
	}
}
