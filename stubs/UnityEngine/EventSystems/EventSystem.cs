// Stand-in for UnityEngine.EventSystems (Unity engine): the selected object, and the event data and
// handler interfaces that the game's components implement. The host sends the events.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		private static EventSystem currentSystem;
		public static EventSystem current {
			get { return currentSystem != null && currentSystem.gameObject != null ? currentSystem : null; }
			set { currentSystem = value; }
		}
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }

		void Awake() { currentSystem = this; }

		public void SetSelectedGameObject(GameObject selected) {
			if (currentSelectedGameObject == selected) return;
			GameObject old = currentSelectedGameObject;
			currentSelectedGameObject = selected;
			// Every handler found is called, unlike Unity, whose event dispatch skips components
			// that are not active and enabled.
			if (old != null) foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(new BaseEventData(this));
			if (selected != null) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData(this));
		}
	}

	public enum MoveDirection { Left, Up, Right, Down, None }

	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {}
		/// <summary>
		/// The system given to the constructor is ignored, and this property only reads; Unity
		/// reads and can set that system's selection.
		/// </summary>
		public GameObject selectedObject { get { return EventSystem.current?.currentSelectedGameObject; } }
	}

	public class AxisEventData : BaseEventData {
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) {}
		public MoveDirection moveDir;
	}

	public class PointerEventData : BaseEventData {
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {}
		public Vector2 position;
	}

	public interface IEventSystemHandler {}
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
}
