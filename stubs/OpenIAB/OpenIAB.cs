// Stand-in for the OpenIAB billing plugin (OnePF): keeps the SKU mapping per store. No store is
// reached from here.
using System.Collections.Generic;

namespace OnePF {
	public static class OpenIAB {
		private static readonly Dictionary<string, Dictionary<string, string>> skus = new Dictionary<string, Dictionary<string, string>>();

		public static void mapSku(string sku, string storeName, string storeSku) {
			if (!skus.ContainsKey(storeName)) skus[storeName] = new Dictionary<string, string>();
			skus[storeName][sku] = storeSku;
		}

		public static string getStoreSku(string storeName, string sku) {
			Dictionary<string, string> store;
			string storeSku;
			return skus.TryGetValue(storeName, out store) && store.TryGetValue(sku, out storeSku) ? storeSku : sku;
		}
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
		public const string STORE_SAMSUNG = "com.samsung.apps";
	}

	public static class OpenIAB_iOS {
		public const string STORE = "appstore";
	}

	public static class OpenIAB_WP8 {
		public const string STORE = "wp8_store";
	}
}
