// Stand-in for UnityEngine.Debug (Unity engine): each line goes to the host's Logged event and,
// unless the host turns it off, to the console.
using System;

namespace UnityEngine {
	public static class Debug {
		public static bool toConsole = true;
		public static event Action<string> Logged;

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }

		private static void Write(string line) {
			if (toConsole) Console.WriteLine(line);
			if (Logged != null) Logged(line);
		}
	}
}
