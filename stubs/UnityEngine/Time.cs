// Stand-in for UnityEngine.Time (Unity engine): a frame is one fixed step times timeScale.
namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Simulated, not wall-clock time, unlike Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Not smoothed here; Unity's is smoothed over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		private static float levelLoadTime;

		internal static void Advance() {
			frameCount++;
			deltaTime = Engine.FrameStep * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameStep;
		}

		internal static void LevelLoaded() { levelLoadTime = time; }

		internal static void ResetClock() {
			time = 0; unscaledTime = 0; deltaTime = 0; frameCount = 0; timeScale = 1f; levelLoadTime = 0;
		}
	}
}
