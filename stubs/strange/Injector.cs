// StrangeIoC replacement (outside library, written from the game's calls): the injection binder.
// Bindings by type and name; To, ToSingleton, ToValue, ToName, CrossContext (kept in a store that
// all contexts under the same first context share); [Inject] properties, then [PostConstruct].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace strange.extensions.injector.api {
	public interface IInjectionBinding {
		IInjectionBinding To<T>();
		IInjectionBinding ToSingleton();
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToName(object name);
		IInjectionBinding CrossContext();
		Type key { get; }
		object name { get; }
	}

	public interface IInjectionBinder {
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type type);
		IInjectionBinding GetBinding<T>();
		IInjectionBinding GetBinding<T>(object name);
		T GetInstance<T>();
		T GetInstance<T>(object name);
		object GetInstance(Type type, object name);
		void Unbind<T>();
		void Unbind<T>(object name);
		void Unbind(Type type);
		void Inject(object target);
	}

	public class InjectionException : Exception {
		public InjectionException(string message) : base(message) {}
	}
}

namespace strange.extensions.injector.impl {
	using strange.extensions.injector.api;

	public class InjectionBinding : IInjectionBinding {
		private readonly InjectionBinder owner;
		internal Type concrete;
		internal bool singleton;
		internal object value;
		internal bool valueInjected;

		internal InjectionBinding(InjectionBinder owner, Type key) { this.owner = owner; this.key = key; concrete = key; }

		public Type key { get; private set; }
		public object name { get; private set; }
		internal bool crossContext { get; private set; }

		public IInjectionBinding To<T>() { concrete = typeof(T); return this; }
		public IInjectionBinding ToSingleton() { singleton = true; return this; }
		public IInjectionBinding ToValue(object v) { value = v; singleton = true; return this; }

		public IInjectionBinding ToName(object n) {
			owner.Rekey(this, name, n);
			name = n;
			return this;
		}

		public IInjectionBinding CrossContext() {
			crossContext = true;
			owner.MoveToCrossContext(this);
			return this;
		}
	}

	public class InjectionBinder : IInjectionBinder {
		private readonly Dictionary<Tuple<Type, object>, InjectionBinding> bindings = new Dictionary<Tuple<Type, object>, InjectionBinding>();

		/// <summary>The store of the cross-context bindings, shared by the contexts of one first context.</summary>
		public InjectionBinder crossContextBinder { get; set; }

		private static Tuple<Type, object> Key(Type type, object name) { return Tuple.Create(type, name); }

		public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }

		public IInjectionBinding Bind(Type type) {
			InjectionBinding binding = new InjectionBinding(this, type);
			bindings[Key(type, null)] = binding;
			return binding;
		}

		internal void Rekey(InjectionBinding binding, object oldName, object newName) {
			InjectionBinder store = binding.crossContext && crossContextBinder != null ? crossContextBinder : this;
			InjectionBinding current;
			if (store.bindings.TryGetValue(Key(binding.key, oldName), out current) && current == binding) store.bindings.Remove(Key(binding.key, oldName));
			store.bindings[Key(binding.key, newName)] = binding;
		}

		internal void MoveToCrossContext(InjectionBinding binding) {
			if (crossContextBinder == null || crossContextBinder == this) return;
			bindings.Remove(Key(binding.key, binding.name));
			crossContextBinder.bindings[Key(binding.key, binding.name)] = binding;
		}

		public IInjectionBinding GetBinding<T>() { return GetBinding(typeof(T), null); }

		public IInjectionBinding GetBinding<T>(object name) { return GetBinding(typeof(T), name); }

		public InjectionBinding GetBinding(Type type, object name) {
			InjectionBinding binding;
			if (bindings.TryGetValue(Key(type, name), out binding)) return binding;
			if (crossContextBinder != null && crossContextBinder != this && crossContextBinder.bindings.TryGetValue(Key(type, name), out binding)) return binding;
			return null;
		}

		public void Unbind<T>() { Unbind<T>(null); }

		public void Unbind<T>(object name) { bindings.Remove(Key(typeof(T), name)); }

		public void Unbind(Type type) { bindings.Remove(Key(type, null)); }

		public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }

		public T GetInstance<T>(object name) { return (T)GetInstance(typeof(T), name); }

		public object GetInstance(Type type, object name) {
			InjectionBinding binding = GetBinding(type, name);
			if (binding == null) {
				// StrangeIoC's InjectionBinder throws for any key with no binding. This stub
				// instead builds an unbound, unnamed concrete type on the spot, injects it and
				// hands out a new one on each call. It throws only for named keys, interfaces and
				// abstract types.
				if (name == null && !type.IsAbstract && !type.IsInterface) return Create(type);
				throw new InjectionException("No binding for " + type.Name + (name == null ? "" : " named " + name));
			}
			if (binding.value != null) {
				if (!binding.valueInjected) { binding.valueInjected = true; Inject(binding.value); }
				return binding.value;
			}
			if (binding.singleton) {
				binding.value = Activator.CreateInstance(binding.concrete);
				binding.valueInjected = true;
				Inject(binding.value);
				return binding.value;
			}
			return Create(binding.concrete);
		}

		private object Create(Type type) {
			object instance = Activator.CreateInstance(type);
			Inject(instance);
			return instance;
		}

		public void Inject(object target) {
			if (target == null || target is UnityEngine.GameObject) return;
			Type type = target.GetType();
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				Inject attr = p.GetCustomAttribute<Inject>(true);
				if (attr == null || !p.CanWrite) continue;
				p.SetValue(target, GetInstance(p.PropertyType, attr.name));
			}
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				Inject attr = f.GetCustomAttribute<Inject>(true);
				if (attr != null) f.SetValue(target, GetInstance(f.FieldType, attr.name));
			}
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(mi => mi.GetCustomAttribute<PostConstruct>(true) != null)) {
				m.Invoke(target, null);
			}
		}
	}
}
