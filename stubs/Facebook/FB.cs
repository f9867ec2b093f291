// Stand-in for the Facebook SDK for Unity (old API): nobody is logged in; a login answers with an
// error and requests are not sent.
namespace Facebook {
	public delegate void FacebookDelegate(FBResult result);
	public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult {
	public string Error { get; private set; }
	public string Text { get; private set; }
	public FBResult(string text, string error = null) { Text = text; Error = error; }
}

public static class FB {
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return ""; } }
	public static void Login(string scope, Facebook.FacebookDelegate callback) {
		if (callback != null) callback(new FBResult("", "Facebook is not available here."));
	}
	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, UnityEngine.WWWForm formData) {}
}

public static class FbDebug {
	public static void Log(string message) { UnityEngine.Debug.Log(message); }
}
