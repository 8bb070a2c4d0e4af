// Stand-in for Unity's coroutines and yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame,
// WaitUntil, WaitWhile, CustomYieldInstruction); not the real Unity engine. A yielded IEnumerator or
// Coroutine is waited for; null or anything else waits one frame. The frame loop resumes routines after
// Update, and those waiting for the end of the frame after LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Waits while keepWaiting is true, checked once a frame (and once when yielded).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string method;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		static bool inEndOfFrame;
		bool done, endOfFrame;
		int readyFrame;
		float resumeAt;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			this.owner = owner;
			this.routine = routine;
			this.method = method;
			stack.Push(routine);
			running.Add(this);
			Advance();
		}

		// Runs the routine to its next yield and notes what it waits for.
		void Advance()
		{
			waitFor = null;
			endOfFrame = false;
			resumeAt = 0;
			try
			{
				while (!done)
				{
					var top = stack.Peek();
					bool more = top.MoveNext();
					if (done) return; // the routine stopped itself
					if (!more)
					{
						stack.Pop();
						if (stack.Count > 0) continue;
						Stop();
						foreach (var c in running.ToArray())
							if (c.waitFor == this) c.Advance();
						return;
					}
					var y = top.Current;
					if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
					if (y is Coroutine && ((Coroutine)y).done) continue;
					readyFrame = EngineHost.frame + (inEndOfFrame || !(y is WaitForEndOfFrame) ? 1 : 0);
					if (y is Coroutine) waitFor = (Coroutine)y;
					else if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
					else if (y is WaitForEndOfFrame) endOfFrame = true;
					return;
				}
			}
			catch (Exception e)
			{
				Stop();
				EngineHost.Exception(e, owner.GetType().Name + "." + (method ?? routine.GetType().Name));
			}
		}

		void Stop()
		{
			done = true;
			running.Remove(this);
		}

		// The frame loop: resumes the routines that are due, after Update or at the end of the frame.
		internal static void Resume(bool atEndOfFrame)
		{
			inEndOfFrame = atEndOfFrame;
			try
			{
				foreach (var c in running.ToArray())
				{
					if (c.done || c.waitFor != null || c.endOfFrame != atEndOfFrame) continue;
					if (c.readyFrame > EngineHost.frame || c.resumeAt > Time.time + 1e-5f) continue;
					c.Advance();
				}
			}
			finally
			{
				inEndOfFrame = false;
			}
		}

		internal static void StopWhere(Predicate<Coroutine> match)
		{
			foreach (var c in running.ToArray())
				if (match(c)) c.Stop();
		}

		internal static void StopAll(MonoBehaviour owner) { StopWhere(c => ReferenceEquals(c.owner, owner)); }
	}
}
