// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): a small replacement written from the project's
// callers, not the library. Dispatch calls the listeners, then the once-listeners (then forgets them), then the
// commands a command binder bound to the signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		/// <summary>Set by the command binder that binds this signal to commands; gets the dispatched values.</summary>
		internal Action<BaseSignal, object[]> commandListener;

		/// <summary>The declared types of the dispatched values, in order.</summary>
		public abstract Type[] GetTypes();

		protected void DispatchToCommands(object[] values)
		{
			if (commandListener != null)
				commandListener(this, values);
		}

		protected static void Add<D>(List<D> list, D listener) where D : Delegate
		{
			if (listener != null && !list.Contains(listener))
				list.Add(listener);
		}

		/// <summary>The listeners to call now: a copy, so listeners may add or remove during a dispatch.</summary>
		protected static D[] Take<D>(List<D> listeners, List<D> once)
		{
			D[] all = new D[listeners.Count + once.Count];
			listeners.CopyTo(all, 0);
			once.CopyTo(all, listeners.Count);
			once.Clear();
			return all;
		}
	}

	public class Signal : BaseSignal
	{
		readonly List<Action> listeners = new List<Action>();
		readonly List<Action> once = new List<Action>();

		public void AddListener(Action callback) { Add(listeners, callback); }
		public void AddOnce(Action callback) { Add(once, callback); }
		public void RemoveListener(Action callback) { listeners.Remove(callback); }
		public override Type[] GetTypes() { return Type.EmptyTypes; }

		public void Dispatch()
		{
			foreach (Action a in Take(listeners, once))
				a();
			DispatchToCommands(new object[0]);
		}
	}

	public class Signal<T> : BaseSignal
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		readonly List<Action<T>> once = new List<Action<T>>();

		public void AddListener(Action<T> callback) { Add(listeners, callback); }
		public void AddOnce(Action<T> callback) { Add(once, callback); }
		public void RemoveListener(Action<T> callback) { listeners.Remove(callback); }
		public override Type[] GetTypes() { return new[] { typeof(T) }; }

		public void Dispatch(T type1)
		{
			foreach (Action<T> a in Take(listeners, once))
				a(type1);
			DispatchToCommands(new object[] { type1 });
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		readonly List<Action<T, U>> listeners = new List<Action<T, U>>();

		public void AddListener(Action<T, U> callback) { Add(listeners, callback); }
		public void RemoveListener(Action<T, U> callback) { listeners.Remove(callback); }
		public override Type[] GetTypes() { return new[] { typeof(T), typeof(U) }; }

		public void Dispatch(T type1, U type2)
		{
			foreach (Action<T, U> a in listeners.ToArray())
				a(type1, type2);
			DispatchToCommands(new object[] { type1, type2 });
		}
	}

	public class Signal<T, U, V> : BaseSignal
	{
		public override Type[] GetTypes() { return new[] { typeof(T), typeof(U), typeof(V) }; }

		public void Dispatch(T type1, U type2, V type3)
		{
			DispatchToCommands(new object[] { type1, type2, type3 });
		}
	}

	public class Signal<T, U, V, W> : BaseSignal
	{
		readonly List<Action<T, U, V, W>> listeners = new List<Action<T, U, V, W>>();

		public void AddListener(Action<T, U, V, W> callback) { Add(listeners, callback); }
		public void RemoveListener(Action<T, U, V, W> callback) { listeners.Remove(callback); }
		public override Type[] GetTypes() { return new[] { typeof(T), typeof(U), typeof(V), typeof(W) }; }

		public void Dispatch(T type1, U type2, V type3, W type4)
		{
			foreach (Action<T, U, V, W> a in listeners.ToArray())
				a(type1, type2, type3, type4);
			DispatchToCommands(new object[] { type1, type2, type3, type4 });
		}
	}
}
