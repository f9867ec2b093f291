/*
 * Routes each raised event to every listener registered for its exact type argument T. Each type
 * keeps one combined delegate, so listeners run in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace CodenamePanda
{
	/// <summary>
	/// Hands events on to the listeners of their type.
	/// </summary>
	public class EventManager
	{
		public static readonly EventManager instance = new EventManager();
		private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

		public void AddListener<T>(Action<T> listener)
		{
			Delegate current;
			listeners.TryGetValue(typeof(T), out current);
			// With no entry yet, current is null and Combine returns the listener alone. Adding
			// the same listener twice makes it run twice per event.
			listeners[typeof(T)] = Delegate.Combine(current, listener);
		}

		public void RemoveListener<T>(Action<T> listener)
		{
			Delegate current;
			if (listeners.TryGetValue(typeof(T), out current))
				listeners[typeof(T)] = Delegate.Remove(current, listener);
		}

		public void Raise<T>(T e)
		{
			Delegate current;
			// Removing the last listener leaves a null entry rather than deleting the key, which
			// is why this null check is needed.
			if (listeners.TryGetValue(typeof(T), out current) && current != null)
				((Action<T>)current)(e);
		}
	}
}
