// StrangeIoC replacement (outside library, written from the game's calls): commands and the
// signal command binder. On dispatch each bound command is created, injected (the signal's values
// bound by their types for that moment) and executed in the order bound; Once unbinds after the
// first dispatch.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.signal.api;

namespace strange.extensions.command.api {
	public interface ICommand {
		void Execute();
	}

	public interface ICommandBinding {
		ICommandBinding To<T>();
		ICommandBinding InSequence();
		ICommandBinding Once();
		ICommandBinding Pooled();
	}

	public interface ICommandBinder {
		ICommandBinding Bind<T>();
	}
}

namespace strange.extensions.command.impl {
	using strange.extensions.command.api;

	public class Command : ICommand {
		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		public virtual void Execute() {}
	}

	public class CommandBinding : ICommandBinding {
		internal readonly List<Type> commands = new List<Type>();
		internal bool isOnce;

		public ICommandBinding To<T>() { commands.Add(typeof(T)); return this; }
		public ICommandBinding InSequence() { return this; }
		public ICommandBinding Once() { isOnce = true; return this; }
		public ICommandBinding Pooled() { return this; }
	}

	/// <summary>The command binder that the game's SignalContext installs.</summary>
	public class SignalCommandBinder : ICommandBinder {
		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		private readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

		public ICommandBinding Bind<T>() {
			CommandBinding binding;
			if (bindings.TryGetValue(typeof(T), out binding)) return binding;
			binding = new CommandBinding();
			bindings[typeof(T)] = binding;
			if (injectionBinder.GetBinding<T>() == null) injectionBinder.Bind<T>().ToSingleton();
			IBaseSignal signal = (IBaseSignal)injectionBinder.GetInstance<T>();
			Action<IBaseSignal, object[]> listener = null;
			listener = (s, args) => {
				if (binding.isOnce) { s.RemoveListener(listener); bindings.Remove(typeof(T)); }
				Run(binding, s, args);
			};
			signal.AddListener(listener);
			return binding;
		}

		private void Run(CommandBinding binding, IBaseSignal signal, object[] args) {
			List<Type> types = signal.GetTypes();
			foreach (Type commandType in binding.commands.ToArray()) {
				for (int i = 0; i < types.Count; i++) injectionBinder.Bind(types[i]).ToValue(args[i]);
				Command command;
				try {
					command = (Command)injectionBinder.GetInstance(commandType, null);
				} finally {
					foreach (Type t in types) injectionBinder.Unbind(t);
				}
				command.Execute();
			}
		}

	}
}
