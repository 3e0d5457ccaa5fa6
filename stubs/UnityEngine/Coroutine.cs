// Stand-in for the Unity engine (UnityEngine.Coroutine, WaitForSeconds, WaitForEndOfFrame and the coroutine scheduler): not the engine, just enough for the project's code to run.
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

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int waitFrame = -1;      // resume in a frame after this one (yield null / WaitForSeconds)
		internal double waitUntil;        // WaitForSeconds: game time to reach
		internal bool waitEndOfFrame;
		internal Coroutine waitFor;       // nested StartCoroutine
		internal Coroutine waiter;        // the coroutine waiting for this one
		internal Coroutine() { }
	}

	/// <summary>Runs the coroutines of every MonoBehaviour, in the order they were started.</summary>
	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			all.Add(co);
			Advance(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in all.ToArray())
				if (co.owner == owner && co.root == routine) Finish(co, false);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in all.ToArray())
				if (ReferenceEquals(co.owner, owner)) Finish(co, false);
		}

		static void Finish(Coroutine co, bool completed)
		{
			if (co.done) return;
			co.done = true;
			co.stack.Clear();
			all.Remove(co);
			Coroutine w = co.waiter;
			if (completed && w != null && !w.done && w.waitFor == co)
			{
				w.waitFor = null;
				Advance(w);
			}
		}

		/// <summary>Runs the coroutine until its next yield, and records what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			co.waitFrame = -1; co.waitEndOfFrame = false; co.waitFor = null;
			while (!co.done)
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co, false); return; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co, false); return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co, true); return; }
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds)
				{
					co.waitFrame = UnityHost.frameCount;
					co.waitUntil = UnityHost.timeD + ((WaitForSeconds)y).seconds;
					return;
				}
				if (y is WaitForEndOfFrame) { co.waitEndOfFrame = true; return; }
				if (y is Coroutine)
				{
					Coroutine c = (Coroutine)y;
					if (c.done) continue;
					c.waiter = co;
					co.waitFor = c;
					return;
				}
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitFrame = UnityHost.frameCount;   // null or anything else: next frame
				co.waitUntil = 0;
				return;
			}
		}

		/// <summary>The frame's coroutine pass (after Update), or the end-of-frame pass.</summary>
		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine co in all.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co, false); continue; }
				bool ready = endOfFrame
					? co.waitEndOfFrame
					: !co.waitEndOfFrame && co.waitFor == null && co.waitFrame >= 0 && UnityHost.frameCount > co.waitFrame && UnityHost.timeD >= co.waitUntil - 1e-9;
				if (ready) Advance(co);
			}
		}

		internal static void Clear() { all.Clear(); }
	}
}
