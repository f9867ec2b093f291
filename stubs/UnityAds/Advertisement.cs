// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ads are not supported here, so
// nothing is initialized or shown.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public enum DebugLevel { None = 0, Error = 1, Warning = 2, Info = 4, Debug = 8 }

		public static bool isSupported { get { return false; } }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }
		public static DebugLevel debugLevel { get; set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = isSupported; }
	}
}
