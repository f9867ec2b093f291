using UnityEngine;

namespace CodenamePanda.Api
{
	/// <summary>
	/// The one component of type T: the one in the scene, or a new object that holds it.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = (T)Object.FindObjectOfType(typeof(T));
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}
}
