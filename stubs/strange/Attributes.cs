// Stand-in for StrangeIoC's attributes ([Inject], [PostConstruct], [Implements]): a small replacement written from
// the project's callers, not the library. Global namespace, as src files use them without a strange using.
using System;
using strange.extensions.injector.api;

/// <summary>Marks a property or field the injector fills: by its type, or by its type and a name.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class Inject : Attribute
{
	public object name { get; private set; }

	public Inject() { }

	public Inject(object name) { this.name = name; }
}

/// <summary>Marks a parameterless method the injector runs after filling the [Inject] members.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : Attribute
{
}

/// <summary>Declares the interface a class implements; the project's context binds such classes itself, so nothing reads it.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class Implements : Attribute
{
	public Implements(Type defaultInterface, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT, object name = null)
	{
	}
}
