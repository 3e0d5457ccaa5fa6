// Stand-in for StrangeIoC's contexts (strange.extensions.context): a small replacement written from the project's
// callers, not the library. An MVCSContext built on a ContextView: Start() binds the core values, then runs
// mapBindings(), postBindings() (mediates the views that registered early or sit under the context view) and Launch().
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		/// <summary>Name of the IContext binding.</summary>
		CONTEXT,
		/// <summary>Name of the GameObject binding: the object holding the ContextView.</summary>
		CONTEXT_VIEW,
	}

	public interface IContext
	{
		IContext Start();
		void Launch();
		void AddView(object view);
		void RemoveView(object view);
		object GetContextView();
	}
}

namespace strange.extensions.context.impl
{
	using strange.extensions.context.api;

	/// <summary>The MonoBehaviour a context is built on; its GameObject is the context view.</summary>
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null && Context.firstContext == context)
				Context.firstContext = null;
		}
	}

	public class Context : IContext
	{
		/// <summary>The first context made (while its context view lives): the context of views found under none.</summary>
		public static IContext firstContext;

		public GameObject contextView { get; set; }

		bool started;

		public Context(MonoBehaviour view) : this(view, true) { }

		/// <summary>With autoStartup false, the caller runs Start() itself.</summary>
		public Context(MonoBehaviour view, bool autoStartup)
		{
			contextView = view.gameObject;
			if (firstContext == null || !Alive(firstContext))
				firstContext = this;
			ContextView cv = view as ContextView;
			if (cv != null)
				cv.context = this;
			instantiateCoreComponents();
			if (autoStartup)
				Start();
		}

		static bool Alive(IContext context)
		{
			GameObject go = context.GetContextView() as GameObject;
			return go != null;
		}

		public object GetContextView() { return contextView; }

		public virtual IContext Start()
		{
			if (started)
				return this;
			started = true;
			addCoreComponents();
			mapBindings();
			postBindings();
			Launch();
			return this;
		}

		protected virtual void instantiateCoreComponents() { }
		protected virtual void addCoreComponents() { }
		protected virtual void mapBindings() { }
		protected virtual void postBindings() { }
		public virtual void Launch() { }
		public virtual void AddView(object view) { }
		public virtual void RemoveView(object view) { }
	}

	public class MVCSContext : Context
	{
		public IInjectionBinder injectionBinder { get; set; }
		public ICommandBinder commandBinder { get; set; }
		public IMediationBinder mediationBinder { get; set; }

		/// <summary>Views that registered before the bindings were mapped; mediated in postBindings.</summary>
		readonly List<View> viewCache = new List<View>();
		bool bindingsMapped;

		public MVCSContext(MonoBehaviour view) : base(view) { }

		protected override void instantiateCoreComponents()
		{
			InjectionBinder injection = new InjectionBinder();
			injectionBinder = injection;
			commandBinder = new SignalCommandBinder(injection);
			mediationBinder = new MediationBinder(injection, this);
		}

		protected override void addCoreComponents()
		{
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
			injectionBinder.Bind<IMediationBinder>().ToValue(mediationBinder);
		}

		protected override void postBindings()
		{
			bindingsMapped = true;
			View[] early = viewCache.ToArray();
			viewCache.Clear();
			foreach (View view in early)
				if (view != null)
					((MediationBinder)mediationBinder).Register(view);
			if (contextView != null)
				foreach (View view in contextView.GetComponentsInChildren<View>(true))
					if (!view.registeredWithContext && view.registerWithContext)
						((MediationBinder)mediationBinder).Register(view);
		}

		public override void AddView(object view)
		{
			View v = view as View;
			if (v == null)
				return;
			if (!bindingsMapped)
			{
				v.registeredContext = this;
				if (!viewCache.Contains(v))
					viewCache.Add(v);
				return;
			}
			((MediationBinder)mediationBinder).Register(v);
		}

		public override void RemoveView(object view)
		{
			View v = view as View;
			if (v == null)
				return;
			viewCache.Remove(v);
			((MediationBinder)mediationBinder).Unregister(v);
		}
	}
}
