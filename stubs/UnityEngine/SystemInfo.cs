// Stand-in for UnityEngine.SystemInfo and Screen (Unity engine): a stable device id for this
// machine and a fixed 1280x720 screen.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get {
				string set = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				if (!string.IsNullOrEmpty(set)) return set;
				string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
		/// <summary>
		/// These return fixed text, unlike Unity, which reports the real hardware.
		/// </summary>
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
	}

	public struct Resolution {
		public int width, height, refreshRate;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}
}
