// Stand-ins for Unity's rendering and audio components (Unity engine). Nothing is drawn or played:
// the components keep what the game sets on them.
namespace UnityEngine {
	public class Camera : Behaviour {
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; } }
		public float orthographicSize = 5f;
		public float depth;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>A ray from the camera along its forward direction (no perspective is projected).</summary>
		public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Vector3.forward); }
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(position); }
		public RenderTexture targetTexture;
		public float farClipPlane = 1000f;
		/// <summary>A screen point at a distance along the view, for a camera looking down +z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
		}
		/// <summary>Rendering draws nothing here.</summary>
		public void Render() {}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		private bool paused;
		public void Pause() { paused = isPlaying; isPlaying = false; }
		public void UnPause() { if (paused) isPlaying = true; paused = false; }
	}

	/// <summary>The legacy GUI text component: keeps its text and colour.</summary>
	public class GUIText : Behaviour {
		public string text;
		public Color color = Color.white;
	}

	/// <summary>The legacy GUI texture component: keeps its texture.</summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = Color.white;
	}
}
