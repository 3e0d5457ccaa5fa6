// Stand-in for StrangeIoC's mediation (strange.extensions.mediation): a small replacement written from the project's
// callers, not the library. A View registers with its context (found through its parents' ContextView, else the first
// context) on Awake, or at the latest on Start; the context injects it and the views under it, adds the mapped
// Mediator components to its GameObject, injects them (the view by its concrete type) and calls OnRegister; when the
// view is destroyed the mediators get OnRemove.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinding
	{
		IMediationBinding To<T>();
		IMediationBinding To(Type mediatorType);
	}

	public interface IMediationBinder
	{
		/// <summary>Maps a view type (matched exactly) to its mediators.</summary>
		IMediationBinding Bind<T>();
		IMediationBinding Bind(Type viewType);
	}

	public class MediationException : Exception
	{
		public MediationException(string message) : base(message) { }
	}
}

namespace strange.extensions.mediation.impl
{
	using strange.extensions.mediation.api;

	public class Mediator : MonoBehaviour
	{
		/// <summary>Called once the mediator and its view are injected.</summary>
		public virtual void OnRegister() { }

		/// <summary>Called when the view is destroyed.</summary>
		public virtual void OnRemove() { }
	}

	public class View : MonoBehaviour
	{
		/// <summary>Whether Awake/Start register the view with a context (default true).</summary>
		public bool registerWithContext { get; set; } = true;

		/// <summary>Whether Start throws when no context is found (default true).</summary>
		public bool requiresContext { get; set; } = true;

		public bool registeredWithContext { get { return registeredContext != null; } }

		/// <summary>The context this view was registered with (by itself or by a parent view).</summary>
		[System.NonSerialized] internal IContext registeredContext;

		/// <summary>Set once the context has injected and mediated this view; the mediators it added.</summary>
		[System.NonSerialized] internal bool mediated;
		[System.NonSerialized] internal readonly List<Mediator> mediators = new List<Mediator>();

		protected virtual void Awake()
		{
			if (registerWithContext && !registeredWithContext)
				bubbleToContext(this, true, false);
		}

		protected virtual void Start()
		{
			if (registerWithContext && !registeredWithContext)
				bubbleToContext(this, true, true);
		}

		protected virtual void OnDestroy()
		{
			bubbleToContext(this, false, false);
		}

		/// <summary>
		/// Finds the context through this object and its parents; on the final try (Start) falls back to the first
		/// context. Adds or removes the view there.
		/// </summary>
		protected virtual void bubbleToContext(MonoBehaviour view, bool toAdd, bool finalTry)
		{
			if (!toAdd)
			{
				if (registeredContext != null)
					registeredContext.RemoveView(view);
				registeredContext = null;
				return;
			}
			IContext context = null;
			for (Transform t = view.transform; t != null && context == null; t = t.parent)
			{
				ContextView cv = t.GetComponent<ContextView>();
				if (cv != null && cv.context != null)
					context = cv.context;
			}
			if (context == null && finalTry)
				context = Context.firstContext;
			if (context == null)
			{
				if (finalTry && requiresContext)
					throw new MediationException("The view " + view.GetType().FullName + " on '" + view.gameObject.name
						+ "' found no context: it is not under a ContextView and no context exists.");
				return;
			}
			registeredContext = context;
			context.AddView(view);
		}
	}

	public class MediationBinding : IMediationBinding
	{
		public Type key { get; private set; }
		public readonly List<Type> mediators = new List<Type>();

		public MediationBinding(Type key) { this.key = key; }

		public IMediationBinding To<T>() { return To(typeof(T)); }

		public IMediationBinding To(Type mediatorType)
		{
			if (!typeof(Mediator).IsAssignableFrom(mediatorType))
				throw new ArgumentException(mediatorType.FullName + " is not a Mediator (bound to " + key.FullName + ").");
			mediators.Add(mediatorType);
			return this;
		}
	}

	public class MediationBinder : IMediationBinder
	{
		readonly InjectionBinder injectionBinder;
		readonly IContext context;
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		public MediationBinder(InjectionBinder injectionBinder, IContext context)
		{
			this.injectionBinder = injectionBinder;
			this.context = context;
		}

		public IMediationBinding Bind<T>() { return Bind(typeof(T)); }

		public IMediationBinding Bind(Type viewType)
		{
			MediationBinding binding;
			if (!bindings.TryGetValue(viewType, out binding))
				bindings[viewType] = binding = new MediationBinding(viewType);
			return binding;
		}

		/// <summary>Injects the view's not yet registered child views, then the view, and mediates each.</summary>
		public void Register(View view)
		{
			View[] views = view.GetComponentsInChildren<View>(true);
			for (int i = views.Length - 1; i >= 0; i--)
			{
				View child = views[i];
				if (child == view || child.mediated || child.registeredWithContext || !child.registerWithContext)
					continue;
				child.registeredContext = context;
				Mediate(child);
			}
			view.registeredContext = context;
			Mediate(view);
		}

		void Mediate(View view)
		{
			if (view.mediated)
				return;
			view.mediated = true;
			Injector injector = (Injector)injectionBinder.injector;
			injector.Inject(view);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
				return;
			Dictionary<Type, object> viewByType = new Dictionary<Type, object>();
			for (Type t = view.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				viewByType[t] = view;
			foreach (Type mediatorType in binding.mediators)
			{
				Mediator mediator = (Mediator)view.gameObject.GetComponent(mediatorType);
				if (mediator == null)
					mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
				view.mediators.Add(mediator);
				injector.Inject(mediator, viewByType);
				mediator.OnRegister();
			}
		}

		/// <summary>Calls OnRemove on the view's mediators (the components may already count as destroyed).</summary>
		public void Unregister(View view)
		{
			Mediator[] mediators = view.mediators.ToArray();
			view.mediators.Clear();
			foreach (Mediator mediator in mediators)
				mediator.OnRemove();
		}
	}
}
