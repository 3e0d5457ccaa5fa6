// Stand-in for the Unity engine (UnityEngine.Events.UnityEvent, UnityAction): not the engine, just enough for the project's code to run.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A listener the editor saved with the object (a prefab line): the target's method, with its object argument if it takes one.</summary>
	internal class PersistentCall
	{
		internal readonly Object target, argument;
		internal readonly MethodInfo method;

		internal PersistentCall(Object target, MethodInfo method, Object argument) { this.target = target; this.method = method; this.argument = argument; }
	}

	/// <summary>Listeners added at run time; RemoveListener drops every listener equal to the given delegate (same method and target).
	/// The saved listeners run first, as the engine's do; Instantiate copies them (targets remapped), not the run-time ones.</summary>
	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();
		internal readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.RemoveAll(c => c.Equals(call)); }

		/// <summary>Calls a snapshot of the listeners, so a listener may add or remove listeners.</summary>
		public void Invoke()
		{
			foreach (PersistentCall p in persistentCalls)
				if (p.target != null) p.method.Invoke(p.target, BindingFlags.DoNotWrapExceptions, null, p.method.GetParameters().Length == 0 ? null : new object[] { p.argument }, null);
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.RemoveAll(c => c.Equals(call)); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}
}
