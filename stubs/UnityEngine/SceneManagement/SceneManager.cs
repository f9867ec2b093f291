// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by the host's builders.
namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene {
		public string name { get; internal set; }
		public bool IsValid() { return name != null; }
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName, false); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive); }
		public static Scene GetSceneByName(string name) { return new Scene { name = Engine.IsLoaded(name) ? name : null }; }
	}
}
