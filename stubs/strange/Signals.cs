// StrangeIoC replacement (outside library, written from the game's calls): signals with up to four
// values. Listeners are called in the order they were added.
using System;
using System.Collections.Generic;
using System.Linq;

namespace strange.extensions.signal.api {
	public interface IBaseSignal {
		void Dispatch(object[] args);
		void AddListener(Action<IBaseSignal, object[]> callback);
		void RemoveListener(Action<IBaseSignal, object[]> callback);
		List<Type> GetTypes();
	}
}

namespace strange.extensions.signal.impl {
	using strange.extensions.signal.api;

	public class BaseSignal : IBaseSignal {
		private readonly List<Delegate> listeners = new List<Delegate>();

		protected void Add(Delegate d) { if (d != null && !listeners.Contains(d)) listeners.Add(d); }
		protected void Remove(Delegate d) { listeners.Remove(d); }

		public void AddListener(Action<IBaseSignal, object[]> callback) { Add(callback); }
		public void RemoveListener(Action<IBaseSignal, object[]> callback) { Remove(callback); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public virtual List<Type> GetTypes() { return GetType().BaseType.IsGenericType ? GetType().BaseType.GetGenericArguments().ToList() : new List<Type>(); }

		public void Dispatch(object[] args) {
			// Listeners of every kind run from one list, in the order they were added. In
			// StrangeIoC a typed Signal calls its typed listeners first and only then the
			// IBaseSignal ones, such as those a command binder adds.
			foreach (Delegate d in listeners.ToList()) {
				if (d is Action<IBaseSignal, object[]>) ((Action<IBaseSignal, object[]>)d)(this, args);
				else d.DynamicInvoke(args);
			}
		}
	}

	public class Signal : BaseSignal {
		public void AddListener(Action callback) { Add(callback); }
		public void RemoveListener(Action callback) { Remove(callback); }
		public void Dispatch() { Dispatch(new object[0]); }
		public override List<Type> GetTypes() { return new List<Type>(); }
	}

	public class Signal<T> : BaseSignal {
		public void AddListener(Action<T> callback) { Add(callback); }
		public void RemoveListener(Action<T> callback) { Remove(callback); }
		public void Dispatch(T a) { Dispatch(new object[] { a }); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T) }; }
	}

	public class Signal<T, U> : BaseSignal {
		public void AddListener(Action<T, U> callback) { Add(callback); }
		public void RemoveListener(Action<T, U> callback) { Remove(callback); }
		public void Dispatch(T a, U b) { Dispatch(new object[] { a, b }); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U) }; }
	}

	public class Signal<T, U, V> : BaseSignal {
		public void AddListener(Action<T, U, V> callback) { Add(callback); }
		public void RemoveListener(Action<T, U, V> callback) { Remove(callback); }
		public void Dispatch(T a, U b, V c) { Dispatch(new object[] { a, b, c }); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V) }; }
	}

	public class Signal<T, U, V, W> : BaseSignal {
		public void AddListener(Action<T, U, V, W> callback) { Add(callback); }
		public void RemoveListener(Action<T, U, V, W> callback) { Remove(callback); }
		public void Dispatch(T a, U b, V c, W d) { Dispatch(new object[] { a, b, c, d }); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) }; }
	}
}
