// Stand-in for UnityEngine.Input (Unity engine): a device whose keys, mouse, touches and axes are
// set by the host between frames; down and up are the changes from the last frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		private static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly List<Touch> pendingTouches = new List<Touch>();
		private static Touch[] frameTouches = new Touch[0];
		private static Vector3 pendingMouse;
		private static Touch? heldTouch;

		private static string[] joystickNames = new string[0];
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		// The host's side of the device.

		public static void SetKey(KeyCode key, bool down) { if (down) pending.Add(key); else pending.Remove(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetJoystickNames(params string[] names) { joystickNames = names; }

		/// <summary>Moves the mouse to a point in GUI coordinates (origin top left).</summary>
		public static void SetMouse(Vector2 guiPoint) { pendingMouse = new Vector3(guiPoint.x, Screen.height - guiPoint.y, 0); }

		/// <summary>A touch for the next frame, at a point in GUI coordinates (origin top left).</summary>
		public static void AddTouch(Vector2 guiPoint, TouchPhase phase) {
			pendingTouches.Add(new Touch { fingerId = pendingTouches.Count, position = new Vector2(guiPoint.x, Screen.height - guiPoint.y), phase = phase, tapCount = 1 });
		}

		/// <summary>Puts a finger down at a point in GUI coordinates, or moves the one that is down: it
		/// stays down, frame after frame, until LiftTouch.</summary>
		public static void HoldTouch(Vector2 guiPoint) {
			heldTouch = new Touch { fingerId = 10, position = new Vector2(guiPoint.x, Screen.height - guiPoint.y), phase = heldTouch.HasValue ? TouchPhase.Moved : TouchPhase.Began, tapCount = 1 };
		}

		/// <summary>Lifts the held finger: its touch ends in the next frame.</summary>
		public static void LiftTouch() {
			if (!heldTouch.HasValue) return;
			Touch t = heldTouch.Value;
			t.phase = TouchPhase.Ended;
			heldTouch = t;
		}

		internal static void BeginFrame() {
			if (heldTouch.HasValue) {
				Touch t = heldTouch.Value;
				pendingTouches.Add(t);
				t.phase = TouchPhase.Stationary;
				heldTouch = heldTouch.Value.phase == TouchPhase.Ended ? (Touch?)null : t;
			}
			previous = held;
			held = new HashSet<KeyCode>(pending);
			mousePosition = pendingMouse;
			frameTouches = pendingTouches.ToArray();
			pendingTouches.Clear();
		}

		internal static void Reset() {
			held.Clear(); previous.Clear(); pending.Clear(); axes.Clear();
			pendingTouches.Clear(); frameTouches = new Touch[0]; pendingMouse = Vector3.zero; joystickNames = new string[0]; heldTouch = null;
		}
	}
}
