/*
 * Supplies pool instances by cloning one prefab from Resources, loaded on first request, and
 * giving each clone the pool's name.
 */
using System;
using strange.extensions.pool.api;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Makes pool instances from a prefab in Resources, named after the pooled object.
	/// </summary>
	public class ResourceInstanceProvider : IInstanceProvider
	{
		private readonly string name;
		private readonly string resourcePath;
		private GameObject prefab;

		public ResourceInstanceProvider(string name, string resourcePath)
		{
			this.name = name;
			this.resourcePath = resourcePath;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T));
		}

		/// <summary>
		/// The key type is ignored: the result is always a GameObject, so GetInstance&lt;T&gt;
		/// needs T to be GameObject or a base of it.
		/// </summary>
		public object GetInstance(Type key)
		{
			// Loading only once lets every later instance reuse the cached prefab.
			if (prefab == null)
				prefab = Resources.Load<GameObject>(resourcePath);
			GameObject instance = (GameObject)UnityEngine.Object.Instantiate(prefab);
			// The name replaces the "(Clone)" suffix that Instantiate adds, so every instance
			// carries the same name.
			instance.name = name;
			return instance;
		}
	}
}
