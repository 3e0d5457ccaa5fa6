// Stand-in for StrangeIoC's commands and signal command binder (strange.extensions.command): a small replacement
// written from the project's callers, not the library. commandBinder.Bind<SomeSignal>().To<A>().To<B>() runs A then B
// on each dispatch, each command getting the dispatched values injected by their declared types; InSequence() waits
// for a retained command's Release and stops at a Fail; Once() unbinds after the first dispatch.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
	public interface ICommandBinding
	{
		ICommandBinding To<T>();
		ICommandBinding To(Type commandType);
		ICommandBinding InSequence();
		ICommandBinding Once();
	}

	public interface ICommandBinder
	{
		/// <summary>Binds a signal type to commands; the signal itself is bound as a singleton if it is not bound yet.</summary>
		ICommandBinding Bind<T>();
		ICommandBinding Bind(Type signalType);
	}
}

namespace strange.extensions.command.impl
{
	using strange.extensions.command.api;

	public class Command
	{
		public IInjectionBinder injectionBinder { get; set; }

		internal CommandRun run;
		internal bool executing, retained, finished, failed;

		public virtual void Execute()
		{
			throw new InvalidOperationException(GetType().FullName + " must override Execute.");
		}

		/// <summary>Keeps the command (and the sequence it is in) waiting until Release.</summary>
		public virtual void Retain()
		{
			retained = true;
		}

		/// <summary>Ends a retained command; in a sequence the next command runs, unless this one failed.</summary>
		public virtual void Release()
		{
			retained = false;
			if (!executing)
				Finish();
		}

		/// <summary>Stops the sequence this command is in: no later command of it runs.</summary>
		public virtual void Fail()
		{
			failed = true;
			if (run != null)
				run.stopped = true;
		}

		internal void Finish()
		{
			if (finished)
				return;
			finished = true;
			if (run != null && !failed)
				run.Next();
		}
	}

	public class CommandBinding : ICommandBinding
	{
		public Type key { get; private set; }
		public readonly List<Type> commands = new List<Type>();
		public bool isSequence { get; private set; }
		public bool isOneOff { get; private set; }

		public CommandBinding(Type key) { this.key = key; }

		public ICommandBinding To<T>() { return To(typeof(T)); }

		public ICommandBinding To(Type commandType)
		{
			if (!typeof(Command).IsAssignableFrom(commandType))
				throw new ArgumentException(commandType.FullName + " is not a Command (bound to " + key.FullName + ").");
			commands.Add(commandType);
			return this;
		}

		public ICommandBinding InSequence() { isSequence = true; return this; }

		public ICommandBinding Once() { isOneOff = true; return this; }
	}

	/// <summary>One dispatch of a sequence binding: runs its commands one by one.</summary>
	internal class CommandRun
	{
		public SignalCommandBinder binder;
		public CommandBinding binding;
		public Dictionary<Type, object> payload;
		public int index;
		public bool stopped;

		public void Next()
		{
			if (stopped || index >= binding.commands.Count)
				return;
			Type type = binding.commands[index++];
			binder.Run(type, payload, this);
		}
	}

	public class SignalCommandBinder : ICommandBinder
	{
		readonly InjectionBinder injectionBinder;
		readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

		public SignalCommandBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
			// Any instance of a bound signal type reaches the commands, however it was bound or created.
			injectionBinder.resolved += instance =>
			{
				BaseSignal signal = instance as BaseSignal;
				if (signal != null && signal.commandListener == null)
					signal.commandListener = OnDispatch;
			};
		}

		public ICommandBinding Bind<T>() { return Bind(typeof(T)); }

		/// <summary>A new binding for the signal type; it replaces an earlier one.</summary>
		public ICommandBinding Bind(Type signalType)
		{
			if (!typeof(BaseSignal).IsAssignableFrom(signalType))
				throw new ArgumentException(signalType.FullName + " is not a Signal.");
			if (injectionBinder.GetBinding(signalType) == null)
				injectionBinder.Bind(signalType).ToSingleton();
			CommandBinding binding = new CommandBinding(signalType);
			bindings[signalType] = binding;
			injectionBinder.GetInstance(signalType);
			return binding;
		}

		void OnDispatch(BaseSignal signal, object[] values)
		{
			CommandBinding binding;
			if (!bindings.TryGetValue(signal.GetType(), out binding) || binding.commands.Count == 0)
				return;
			if (binding.isOneOff)
				bindings.Remove(binding.key);
			Dictionary<Type, object> payload = new Dictionary<Type, object>();
			Type[] types = signal.GetTypes();
			for (int i = 0; i < types.Length; i++)
			{
				if (payload.ContainsKey(types[i]))
					throw new InvalidOperationException(signal.GetType().FullName + " carries two values of type " + types[i].FullName + ": commands cannot tell them apart.");
				payload[types[i]] = values[i];
			}
			if (binding.isSequence)
			{
				new CommandRun { binder = this, binding = binding, payload = payload }.Next();
				return;
			}
			foreach (Type type in binding.commands)
				Run(type, payload, null);
		}

		internal void Run(Type type, Dictionary<Type, object> payload, CommandRun run)
		{
			Command command = (Command)Activator.CreateInstance(type);
			command.injectionBinder = injectionBinder;
			command.run = run;
			((Injector)injectionBinder.injector).Inject(command, payload);
			command.executing = true;
			try
			{
				command.Execute();
			}
			finally
			{
				command.executing = false;
			}
			if (!command.retained)
				command.Finish();
		}
	}
}
