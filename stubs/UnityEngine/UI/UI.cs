// Stand-ins for uGUI (UnityEngine.UI, Unity engine): nothing is drawn; the components keep their
// text, sprite and state, and buttons and toggles call their listeners as a tap would.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}

	public class MaskableGraphic : Graphic {}

	public class Text : MaskableGraphic {
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : MaskableGraphic {
		public Texture texture;
	}

	public struct Navigation {
		public enum Mode { None, Horizontal, Vertical, Automatic, Explicit }
		public Mode mode;
	}

	public struct SpriteState {
		public Sprite highlightedSprite, pressedSprite, disabledSprite, selectedSprite;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor;
	}

	public class Selectable : MonoBehaviour {
		/// <summary>
		/// colors and navigation start at the struct defaults here (clear colors, mode None), where
		/// uGUI starts them at white tint and Automatic navigation.
		/// </summary>
		public ColorBlock colors;
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool interactable = true;
		public Navigation navigation;
		public Transition transition = Transition.ColorTint;
		public SpriteState spriteState;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public virtual void Select() { EventSystems.EventSystem.current?.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> {}
		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on;
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
	}
}
