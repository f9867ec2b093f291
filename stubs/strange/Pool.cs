// StrangeIoC replacement (outside library, written from the game's calls): object pools. An empty
// pool asks its instance provider for a new object (INCREMENT: one at a time, DOUBLE: as many
// again as it holds).
using System;
using System.Collections.Generic;

namespace strange.extensions.pool.api {
	public enum PoolInflationType { INCREMENT, DOUBLE }

	public interface IInstanceProvider {
		T GetInstance<T>();
		object GetInstance(Type key);
	}

	public interface IPool<T> {
		IInstanceProvider instanceProvider { get; set; }
		PoolInflationType inflationType { get; set; }
		int available { get; }
		int instanceCount { get; }
		T GetInstance();
		void ReturnInstance(T value);
		void Clean();
	}
}

namespace strange.extensions.pool.impl {
	using strange.extensions.pool.api;

	public class Pool<T> : IPool<T> {
		private readonly Stack<T> items = new Stack<T>();

		public IInstanceProvider instanceProvider { get; set; }
		public PoolInflationType inflationType { get; set; }
		public int available { get { return items.Count; } }
		public int instanceCount { get; private set; }

		public T GetInstance() {
			if (items.Count == 0) {
				int add = inflationType == PoolInflationType.DOUBLE && instanceCount > 0 ? instanceCount : 1;
				for (int i = 0; i < add; i++) { items.Push(instanceProvider.GetInstance<T>()); instanceCount++; }
			}
			return items.Pop();
		}

		public void ReturnInstance(T value) { if (!items.Contains(value)) items.Push(value); }

		public void Clean() { items.Clear(); instanceCount = 0; }
	}
}
