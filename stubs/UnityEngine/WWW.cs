// Stand-in for Unity's WWW download (Unity engine): there is no network here, so every request
// ends at once with an error.
namespace UnityEngine {
	public class WWW {
		public WWW(string url) { this.url = url; }
		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get { return "no network"; } }
		public float progress { get { return 0f; } }
		public string text { get { return ""; } }
		public void Dispose() {}
	}

	public class WWWForm {
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) {}
	}
}
