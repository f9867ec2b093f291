// Stand-ins for uGUI's layout components (Unity engine): they keep what the game sets.
namespace UnityEngine {
	public class RectTransform : Component {
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
		public Vector3 localEulerAngles;
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public class CanvasGroup : Component {
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}
