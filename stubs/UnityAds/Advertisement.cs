// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ads are not supported here, so none
// is ever ready and a show request fails. Only a test may make an ad ready and choose its result.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
		public bool pause;
	}

	public static class Advertisement {
		public enum DebugLevel { None = 0, Error = 1, Warning = 2, Info = 4, Debug = 8 }

		/// <summary>For tests only: an ad is ready, and how its showing ends.</summary>
		public static bool readyForTests;
		public static ShowResult resultForTests = ShowResult.Finished;

		public static bool isSupported { get { return false; } }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }
		public static DebugLevel debugLevel { get; set; }
		public static bool isShowing { get { return false; } }

		public static void Initialize(string appId, bool testMode) { isInitialized = isSupported; }
		public static bool isReady(string zoneId = null) { return readyForTests; }
		public static bool IsReady(string placementId) { return readyForTests; }

		public static void Show(string zoneId, ShowOptions options) {
			if (options != null && options.resultCallback != null) options.resultCallback(readyForTests ? resultForTests : ShowResult.Failed);
		}
	}
}
