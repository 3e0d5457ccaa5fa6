// Stand-in for StrangeIoC's injection binder and injector (strange.extensions.injector): a small replacement written
// from the project's callers, not the library. Bind<T>().To<U>() / ToValue / ToSingleton / ToName in any order,
// GetInstance, and injector.Inject(obj) filling [Inject] members and then running [PostConstruct] methods.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope
	{
		SINGLE_CONTEXT,
		CROSS_CONTEXT,
	}

	/// <summary>
	/// StrangeIoC's injection binding also offers CrossContext() and further calls; this stub has
	/// only these five, and no binding here records a scope.
	/// </summary>
	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();
		IInjectionBinding To(Type type);
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
	}

	public interface IInjector
	{
		/// <summary>Fills the [Inject] members of target, then runs its [PostConstruct] methods.</summary>
		object Inject(object target);
	}

	/// <summary>
	/// StrangeIoC's binder also has Unbind and a named GetInstance&lt;T&gt;(name); this stub offers
	/// only these members.
	/// </summary>
	public interface IInjectionBinder
	{
		IInjector injector { get; }
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type type);
		T GetInstance<T>();
		object GetInstance(Type type);
		object GetInstance(Type type, object name);
	}

	/// <summary>Thrown when an injection or GetInstance asks for a type (and name) that nothing is bound to.</summary>
	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message) { }
	}
}

namespace strange.extensions.injector.impl
{
	using strange.extensions.injector.api;

	public class InjectionBinding : IInjectionBinding
	{
		public Type key { get; private set; }
		public object name { get; private set; }
		public Type concrete { get; private set; }
		public object value { get; private set; }
		public bool hasValue { get; private set; }
		public bool isSingleton { get; private set; }
		internal bool valueInjected;

		public InjectionBinding(Type key)
		{
			this.key = key;
			concrete = key;
		}

		public IInjectionBinding To<T>() { return To(typeof(T)); }

		public IInjectionBinding To(Type type)
		{
			concrete = type;
			return this;
		}

		public IInjectionBinding ToValue(object value)
		{
			this.value = value;
			hasValue = true;
			valueInjected = false;
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			isSingleton = true;
			return this;
		}

		public IInjectionBinding ToName(object name)
		{
			this.name = name;
			return this;
		}

		internal void SetCreatedValue(object instance)
		{
			value = instance;
			hasValue = true;
			valueInjected = true;
		}
	}

	public class InjectionBinder : IInjectionBinder
	{
		readonly Dictionary<Type, List<InjectionBinding>> bindings = new Dictionary<Type, List<InjectionBinding>>();
		readonly Injector _injector;

		public InjectionBinder()
		{
			_injector = new Injector(this);
		}

		public IInjector injector { get { return _injector; } }

		public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }

		public IInjectionBinding Bind(Type type)
		{
			InjectionBinding binding = new InjectionBinding(type);
			List<InjectionBinding> list;
			if (!bindings.TryGetValue(type, out list))
				bindings[type] = list = new List<InjectionBinding>();
			list.Add(binding);
			return binding;
		}

		/// <summary>The binding for type and name (the latest one made wins), or null.</summary>
		public InjectionBinding GetBinding(Type type, object name = null)
		{
			List<InjectionBinding> list;
			if (!bindings.TryGetValue(type, out list))
				return null;
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if (Equals(list[i].name, name))
					return list[i];
			}
			return null;
		}

		public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }

		public object GetInstance(Type type) { return GetInstance(type, null); }

		public object GetInstance(Type type, object name)
		{
			InjectionBinding binding = GetBinding(type, name);
			if (binding == null)
				throw new InjectionException("No injection binding for " + Describe(type, name) + ".");
			return Resolve(binding);
		}

		/// <summary>Called with every instance handed out (the command binder hooks the signals it binds).</summary>
		internal Action<object> resolved;

		internal object Resolve(InjectionBinding binding)
		{
			object result = ResolveValue(binding);
			if (resolved != null && result != null)
				resolved(result);
			return result;
		}

		object ResolveValue(InjectionBinding binding)
		{
			if (binding.hasValue)
			{
				// A value given with ToValue is injected once, the first time it is handed out.
				if (!binding.valueInjected)
				{
					binding.valueInjected = true;
					if (binding.value != null)
						_injector.Inject(binding.value);
				}
				return binding.value;
			}
			object instance = Create(binding.concrete, binding.key, binding.name);
			if (binding.isSingleton)
				binding.SetCreatedValue(instance); // kept before injection, so singletons may refer to each other
			_injector.Inject(instance);
			return instance;
		}

		static object Create(Type concrete, Type key, object name)
		{
			if (concrete.IsInterface || concrete.IsAbstract)
				throw new InjectionException("The binding for " + Describe(key, name) + " names no concrete type (" + concrete.FullName + "): use To<T>() or ToValue().");
			try
			{
				// Only a parameterless constructor (non-public allowed) is used. This stub throws
				// when there is none, whereas StrangeIoC can also fill a constructor's parameters:
				// the one marked [Construct], else the one with the fewest parameters.
				return Activator.CreateInstance(concrete, true);
			}
			catch (MissingMethodException)
			{
				throw new InjectionException("Cannot create " + concrete.FullName + " for " + Describe(key, name) + ": it has no parameterless constructor.");
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static string Describe(Type type, object name)
		{
			if (name == null)
				return type.FullName;
			return type.FullName + " named " + (name is Enum ? name.GetType().Name + "." + name : name is string ? "\"" + name + "\"" : name.ToString());
		}
	}

	public class Injector : IInjector
	{
		class Member
		{
			public Type type;
			public object name;
			public PropertyInfo property;
			public FieldInfo fieldInfo;
			public string Name { get { return property != null ? property.Name : fieldInfo.Name; } }

			public void Set(object target, object value)
			{
				if (property != null)
					property.SetValue(target, value);
				else
					fieldInfo.SetValue(target, value);
			}
		}

		class Plan
		{
			public List<Member> members = new List<Member>();
			public List<MethodInfo> postConstructs = new List<MethodInfo>();
		}

		static readonly Dictionary<Type, Plan> plans = new Dictionary<Type, Plan>();
		readonly InjectionBinder binder;

		public Injector(InjectionBinder binder)
		{
			this.binder = binder;
		}

		public object Inject(object target)
		{
			return Inject(target, null);
		}

		/// <summary>
		/// As Inject(target), where an unnamed [Inject] member whose type is a key of extra gets that value first
		/// (a signal's payload for its commands, a view for its mediator).
		/// </summary>
		public object Inject(object target, IDictionary<Type, object> extra)
		{
			if (target == null)
				return null;
			Plan plan = GetPlan(target.GetType());
			foreach (Member m in plan.members)
			{
				object value;
				if (m.name == null && extra != null && extra.TryGetValue(m.type, out value))
				{
					m.Set(target, value);
					continue;
				}
				InjectionBinding binding = binder.GetBinding(m.type, m.name);
				if (binding == null)
					throw new InjectionException("No injection binding for " + InjectionBinder.Describe(m.type, m.name)
						+ ", needed by " + target.GetType().FullName + "." + m.Name + ".");
				m.Set(target, binder.Resolve(binding));
			}
			foreach (MethodInfo method in plan.postConstructs)
				Invoke(method, target);
			return target;
		}

		static void Invoke(MethodInfo method, object target)
		{
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static Plan GetPlan(Type type)
		{
			lock (plans)
			{
				Plan plan;
				if (plans.TryGetValue(type, out plan))
					return plan;
				plan = new Plan();
				List<Type> chain = new List<Type>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					chain.Insert(0, t);
				HashSet<string> memberNames = new HashSet<string>();
				HashSet<MethodInfo> seenMethods = new HashSet<MethodInfo>();
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				// Most derived first for members, so a redeclared member is set once; base first for PostConstruct.
				for (int i = chain.Count - 1; i >= 0; i--)
				{
					foreach (PropertyInfo p in chain[i].GetProperties(flags))
					{
						Inject attr = p.GetCustomAttribute<Inject>(true);
						if (attr == null || !memberNames.Add(p.Name))
							continue;
						if (p.GetSetMethod(true) == null)
							throw new InjectionException("[Inject] property " + type.FullName + "." + p.Name + " has no setter.");
						plan.members.Add(new Member { type = p.PropertyType, name = attr.name, property = p });
					}
					foreach (FieldInfo f in chain[i].GetFields(flags))
					{
						Inject attr = f.GetCustomAttribute<Inject>(true);
						if (attr == null || !memberNames.Add(f.Name))
							continue;
						plan.members.Add(new Member { type = f.FieldType, name = attr.name, fieldInfo = f });
					}
				}
				plan.members.Reverse();
				foreach (Type t in chain)
				{
					foreach (MethodInfo m in t.GetMethods(flags))
					{
						if (m.GetCustomAttribute<PostConstruct>(true) == null || m.GetParameters().Length != 0)
							continue;
						if (seenMethods.Add(m.GetBaseDefinition()))
							plan.postConstructs.Add(m);
					}
				}
				plans[type] = plan;
				return plan;
			}
		}
	}
}
