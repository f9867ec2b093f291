// Stand-in for Unity's immediate-mode GUI controls (Unity engine): each call is recorded on the
// frame's screen; buttons and toggles answer the host's click. GUILayout stacks its elements
// vertically (or side by side inside a horizontal group) from the top left of its area.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
		public bool wordWrap;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public TextClipping clipping;
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset();
		public float fixedWidth, fixedHeight;
		public GUIStyle() {}
		/// <summary>
		/// Only font size, word wrap, alignment and font are copied, while Unity's copy constructor
		/// copies every setting, including colors, backgrounds, padding and margins.
		/// </summary>
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; wordWrap = other.wordWrap; alignment = other.alignment; font = other.font; } }
		/// <summary>
		/// Any name gives a new blank style, unlike Unity, which looks the name up in the current
		/// skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class RectOffset {
		public int left, right, top, bottom;
		public RectOffset() {}
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextClipping { Overflow, Clip }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>A skin is art: a blank one has the default styles and one custom style.</summary>
	public class GUISkin : Art {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle();
		public GUIStyle[] customStyles = { new GUIStyle() };
		public Font font;
	}

	public static partial class GUI {
		public delegate void WindowFunction(int id);

		private static GUISkin currentSkin;
		private static string focusedControl = "";
		/// <summary>Set to null, the skin is the default one again.</summary>
		public static GUISkin skin { get { return currentSkin ?? (currentSkin = new GUISkin()); } set { currentSkin = value; } }

		/// <summary>A button with no text is recorded by its style's background art.</summary>
		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, string.IsNullOrEmpty(text) && style != null ? Name(style.normal.background) : text)); }
		public static bool Button(Rect position, Texture image) { return Clicked(Record("Button", position, Name(image))); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image); }
		public static bool Button(Rect position, GUIContent content) { return Clicked(Record("Button", position, Name(content))); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content); }
		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Name(image)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, image); }
		public static void Label(Rect position, GUIContent content) { Record("Label", position, Name(content)); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, text); }
		public static void Box(Rect position, Texture image) { Record("Box", position, Name(image)); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Box(position, image); }
		public static void Box(Rect position, GUIContent content) { Record("Box", position, Name(content)); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Box(position, content); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }
		/// <summary>
		/// The texture coordinates are dropped and the whole texture is recorded, while Unity draws
		/// only that part of it.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
		/// <summary>A text field shows its text; typing is not simulated.</summary>
		public static string TextField(Rect position, string text, int maxLength) { Record("TextField", position, text); return text; }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }

		public static bool Toggle(Rect position, bool value, string text) { return Clicked(Record("Toggle", position, text + (value ? " [x]" : " [ ]"))) ? !value : value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }
		public static bool Toggle(Rect position, bool value, Texture image) { return Toggle(position, value, Name(image)); }
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) { return Toggle(position, value, Name(image)); }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return Toggle(position, value, Name(content)); }

		/// <summary>
		/// The window function runs at once inside this call and the given rect comes back
		/// unchanged, whereas Unity calls window functions after the rest of the GUI and returns
		/// the rect as moved by dragging.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window("Window", clientRect, func, id, text); }

		private static Rect Window(string kind, Rect clientRect, WindowFunction func, int id, string text) {
			Record(kind, clientRect, text);
			Matrix4x4 saved = matrix;
			bool savedModal = inModalWindow;
			matrix = matrix * Matrix4x4.TRS(new Vector3(clientRect.x, clientRect.y, 0), Quaternion.identity, Vector3.one);
			windowDepth++;
			inModalWindow |= kind == "ModalWindow";
			try { func(id); } finally { matrix = saved; windowDepth--; inModalWindow = savedModal; }
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return Window(id, clientRect, func, Name(content)); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content, GUIStyle style) { return Window(id, clientRect, func, Name(content)); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { return Window("ModalWindow", clientRect, func, id, text); }
		public static void FocusControl(string name) { focusedControl = name; }
		public static string GetNameOfFocusedControl() { return focusedControl; }
		/// <summary>
		/// The name is dropped, so the focused name is just the last one passed to FocusControl;
		/// Unity reports the name of the control that really holds focus.
		/// </summary>
		public static void SetNextControlName(string name) {}

		private static readonly Stack<Rect> groups = new Stack<Rect>();
		/// <summary>
		/// Contents are not clipped to the group, so controls outside it are still recorded and can
		/// take clicks, unlike Unity, which clips them.
		/// </summary>
		public static void BeginGroup(Rect position) {
			groups.Push(position);
			matrix = matrix * Matrix4x4.TRS(new Vector3(position.x, position.y, 0), Quaternion.identity, Vector3.one);
		}
		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position); }
		public static void EndGroup() {
			Rect r = groups.Pop();
			matrix = matrix * Matrix4x4.TRS(new Vector3(-r.x, -r.y, 0), Quaternion.identity, Vector3.one);
		}
		/// <summary>
		/// The view rect is ignored and the scroll position comes back unchanged without moving the
		/// contents, while Unity offsets them by it and returns the new position.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { BeginGroup(position); return scrollPosition; }
		public static void EndScrollView() { EndGroup(); }
	}

	public class GUILayoutOption {
		internal float? width, height;
	}

	public static class GUILayout {
		private class Area { public Rect rect; public float x, y; public bool horizontal; public float rowHeight; }
		private static readonly Stack<Area> areas = new Stack<Area>();
		private const float DefaultHeight = 20, DefaultWidth = 120;

		private static Area Current {
			get { if (areas.Count == 0) areas.Push(new Area { rect = new Rect(0, 0, Screen.width, Screen.height) }); return areas.Peek(); }
		}

		private static Rect Next(GUILayoutOption[] options) {
			Area a = Current;
			// Every element gets 120 by 20 unless Width or Height options set it, whereas Unity
			// sizes elements from their content and style.
			float w = DefaultWidth, h = DefaultHeight;
			foreach (GUILayoutOption o in options) { if (o.width.HasValue) w = o.width.Value; if (o.height.HasValue) h = o.height.Value; }
			Rect r = new Rect(a.rect.x + a.x, a.rect.y + a.y, w, h);
			if (a.horizontal) { a.x += w; a.rowHeight = Mathf.Max(a.rowHeight, h); }
			else a.y += h;
			return r;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Next(options), text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Button(Next(options), image); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Next(options), image); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Button(Next(options), content); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Next(options), content); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(options), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Next(options), text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Label(Next(options), image); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Next(options), image); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Label(Next(options), content); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Next(options), content); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(Next(options), text); }
		public static void Box(Texture image, params GUILayoutOption[] options) { GUI.Box(Next(options), image); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(Next(options), value, text); }
		public static void Space(float pixels) { Area a = Current; if (a.horizontal) a.x += pixels; else a.y += pixels; }
		/// <summary>
		/// Takes no space here; in Unity it expands to fill the spare room.
		/// </summary>
		public static void FlexibleSpace() {}

		public static void BeginArea(Rect screenRect) { areas.Push(new Area { rect = screenRect }); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { BeginArea(screenRect); }
		public static void BeginArea(Rect screenRect, string text) { GUI.Box(screenRect, text); BeginArea(screenRect); }
		public static void BeginArea(Rect screenRect, Texture image) { GUI.Box(screenRect, image); BeginArea(screenRect); }
		public static void BeginArea(Rect screenRect, Texture image, GUIStyle style) { BeginArea(screenRect, image); }
		public static void EndArea() { if (areas.Count > 0) areas.Pop(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { Group(true); }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { Group(true); }
		public static void EndHorizontal() { EndGroup(); }
		public static void BeginVertical(params GUILayoutOption[] options) { Group(false); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { Group(false); }
		public static void EndVertical() { EndGroup(); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { Group(false); return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return BeginScrollView(scrollPosition); }
		public static void EndScrollView() { EndGroup(); }

		private static void Group(bool horizontal) {
			Area parent = Current;
			areas.Push(new Area { rect = new Rect(parent.rect.x + parent.x, parent.rect.y + parent.y, parent.rect.width - parent.x, parent.rect.height - parent.y), horizontal = horizontal });
		}

		private static void EndGroup() {
			if (areas.Count < 2) { Debug.LogError("GUILayout: EndGroup without a matching Begin"); return; }
			Area done = areas.Pop();
			Area parent = Current;
			float w = done.horizontal ? done.x : DefaultWidth, h = done.horizontal ? done.rowHeight : done.y;
			if (parent.horizontal) { parent.x += w; parent.rowHeight = Mathf.Max(parent.rowHeight, h); } else parent.y += h;
		}

		internal static void ResetFrame() { areas.Clear(); }
	}

	public struct Bounds {
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get { return extents * 2; } set { extents = value / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
		public bool Intersects(Bounds b) { return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z; }
	}
}
