// Stand-in for Unity's immediate-mode GUI (Unity engine): nothing is rendered; each frame's OnGUI
// calls are recorded (kind, screen rect, text or texture name) and that list is the screen. A
// button returns true when the host's click of that frame is released inside its screen rect; the
// first control that takes the click uses it, and a window drawn the frame before shields what lies
// under it (a modal one, all controls outside it).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	public class GUIContent {
		public string text;
		public Texture image;
		public GUIContent() {}
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, Texture image, string tooltip) : this(text, image) {}
	}

	/// <summary>One recorded draw call of a frame.</summary>
	public class GUIDrawn {
		public string kind;
		public Rect rect;
		public string text;
		public override string ToString() { return kind + " " + rect + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""); }
	}

	public static partial class GUI {
		private static List<GUIDrawn> current = new List<GUIDrawn>();
		private static List<GUIDrawn> last = new List<GUIDrawn>();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static bool enabled = true;
		public static int depth;
		private static bool clickUsed;
		internal static int windowDepth;
		internal static bool inModalWindow;

		/// <summary>What the last complete frame drew.</summary>
		public static IList<GUIDrawn> Screen { get { return last.AsReadOnly(); } }

		public static string ScreenText() {
			StringBuilder sb = new StringBuilder();
			foreach (GUIDrawn d in last) sb.AppendLine(d.ToString());
			return sb.ToString();
		}

		internal static void BeginFrame() { GUILayout.ResetFrame(); clickUsed = false; current = new List<GUIDrawn>(); matrix = Matrix4x4.identity; color = Color.white; enabled = true; }

		internal static void EndFrame() { last = current; }

		internal static void ResetScreen() { current = new List<GUIDrawn>(); last = new List<GUIDrawn>(); }

		internal static Rect ToScreen(Rect r) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		internal static Rect Record(string kind, Rect r, string text) {
			Rect screen = ToScreen(r);
			current.Add(new GUIDrawn { kind = kind, rect = screen, text = text });
			return screen;
		}

		internal static bool Clicked(Rect screen) {
			if (!enabled || clickUsed) return false;
			Vector2 p = new Vector2(Input.mousePosition.x, UnityEngine.Screen.height - Input.mousePosition.y);
			bool hit = Input.GetMouseButtonUp(0) && screen.Contains(p);
			foreach (Touch t in Input.touches) {
				Vector2 touched = new Vector2(t.position.x, UnityEngine.Screen.height - t.position.y);
				if (!hit && t.phase == TouchPhase.Ended && screen.Contains(touched)) {
					hit = true;
					p = touched;
				}
			}
			if (!hit || Shielded(p)) return false;
			clickUsed = true;
			return true;
		}

		private static bool Shielded(Vector2 p) {
			foreach (GUIDrawn d in last) {
				if (d.kind == "ModalWindow" && !inModalWindow) return true;
				if (d.kind.EndsWith("Window") && windowDepth == 0 && d.rect.Contains(p)) return true;
			}
			return false;
		}

		internal static string Name(Texture t) { return t == null ? "" : "[" + t.name + "]"; }

		internal static string Name(GUIContent c) { return c == null ? "" : (c.text ?? "") + Name(c.image); }
	}

	public struct Matrix4x4 {
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }

		/// <summary>Translation and scale only; rotation is not composed by this stand-in.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4 { m00 = s.x, m11 = s.y, m22 = s.z, m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1 };
		}

		public static Matrix4x4 Scale(Vector3 s) { return TRS(Vector3.zero, Quaternion.identity, s); }
		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) { this = TRS(pos, q, s); }

		public Vector3 MultiplyPoint(Vector3 p) {
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
			return new Matrix4x4 {
				m00 = a.m00 * b.m00, m11 = a.m11 * b.m11, m22 = a.m22 * b.m22, m33 = 1,
				m03 = a.m00 * b.m03 + a.m03, m13 = a.m11 * b.m13 + a.m13, m23 = a.m22 * b.m23 + a.m23
			};
		}
	}
}
