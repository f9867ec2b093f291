// Stand-in for UnityEngine.Component and Behaviour (Unity engine).
namespace UnityEngine {
	public class Component : Object {
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public Renderer renderer { get { return gameObjectRef.renderer; } }
		public Collider collider { get { return gameObjectRef.collider; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return gameObjectRef.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(System.Type type) { return gameObjectRef.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
		/// <summary>
		/// A plain string comparison, so a tag that is not defined just gives false when it
		/// differs, where Unity reports the undefined tag as an error.
		/// </summary>
		public bool CompareTag(string t) { return gameObjectRef.tag == t; }
		public void SendMessage(string methodName, object value = null) { gameObjectRef.SendMessage(methodName, value); }

		internal Component ShallowCopy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}
}
