// Stand-in for the Google Play Games plugin: the platform can be activated; nobody is signed in.
namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; private set; }

		public static PlayGamesPlatform Activate() {
			if (Instance == null) Instance = new PlayGamesPlatform();
			return Instance;
		}

		public bool IsAuthenticated() { return false; }
		/// <summary>Sign-in needs the device's games service; here it fails and the player stays signed out.</summary>
		public void Authenticate() {}
		public string PlayerName { get { return string.Empty; } }
		public UnityEngine.Texture2D PlayerImage { get { return null; } }
		public void SignOut() {}
		public void ShowAchievementsUI() {}
		public void ShowLeaderboardUI() {}
		public void IncrementAchievement(string id, int steps) {}
		public void ReportScore(long score, string board) {}
	}
}

namespace GooglePlayGames.BasicApi {
	public enum ResponseStatus { Success = 1, SuccessWithStale = 2, LicenseCheckFailed = -1, InternalError = -2, NotAuthorized = -3, VersionUpdateRequired = -4, Timeout = -5 }
}
