// Stand-in for Unity's Animator; not the real UnityEngine. No clips play: the host gives a state a
// length and the name of the method its animation event calls (SetState); the Animator counts the
// state's time on the frame loop and sends that message when the state has played its length.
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
		readonly Dictionary<string, string> endMessages = new Dictionary<string, string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();

		string state;
		float stateTime;
		bool endSent;
		bool stopped;

		// host-only, not Unity's: the state lasts `length` seconds, then gameObject.SendMessage(endMessage)
		// runs once (Unity's animation event). The first state given is the one playing from the start.
		public void SetState(string state, float length, string endMessage = null)
		{
			lengths[state] = length;
			endMessages[state] = endMessage;
			if (this.state == null) Play(state);
		}

		// With the default normalizedTime the state already playing is not restarted.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			stopped = false;
			if (stateName == state && float.IsNegativeInfinity(normalizedTime)) return;
			state = stateName;
			stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(stateName);
			endSent = false;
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
			string msg;
			if (!endSent && lengths.ContainsKey(state) && stateTime >= lengths[state])
			{
				endSent = true;
				if (endMessages.TryGetValue(state, out msg) && msg != null) gameObject.SendMessage(msg);
			}
		}
	}
}
