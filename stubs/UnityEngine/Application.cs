// Stand-in for UnityEngine.Application (Unity engine). The data paths and the system language are
// settings: UNITY_DATA_PATH (the Assets folder), UNITY_STREAMING_ASSETS_PATH,
// UNITY_PERSISTENT_DATA_PATH and UNITY_SYSTEM_LANGUAGE (English by default). The platform is
// Android, the game's target.
using System;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
		WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19, WSAPlayerX64 = 19, MetroPlayerARM = 20,
		WSAPlayerARM = 20, WP8Player = 21, TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27, SamsungTVPlayer = 28, tvOS = 31
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
		Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai,
		Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }



		/// <summary>
		/// Always NotReachable, whatever the host's network, where Unity reports the device's
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static string dataPath { get { return Setting("UNITY_DATA_PATH", FindAssets); } }

		public static string streamingAssetsPath {
			get { return Setting("UNITY_STREAMING_ASSETS_PATH", () => Path.Combine(dataPath, "StreamingAssets")); }
		}

		public static string persistentDataPath {
			get {
				string path = Setting("UNITY_PERSISTENT_DATA_PATH",
					() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CodenamePanda"));
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				// An unset or unknown name gives English, where Unity reads the device's language.
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), out language) ? language : SystemLanguage.English;
			}
		}


		public static string loadedLevelName { get { return Engine.loadedSceneName; } }

		public static void LoadLevel(string name) { Engine.LoadScene(name, false); }

		public static void LoadLevel(int index) { Engine.LoadScene(Engine.SceneName(index), false); }

		public static void LoadLevelAdditive(string name) { Engine.LoadScene(name, true); }

		/// <summary>Opening a page is the device's job: the request is logged.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }


		/// <summary>
		/// Only logs, and the process keeps running, where Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }

		private static string Setting(string name, Func<string> fallback) {
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback() : value;
		}

		private static string FindAssets() {
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
					string candidate = Path.Combine(dir.FullName, "Assets");
					if (Directory.Exists(candidate)) return candidate;
				}
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}
	}
}
