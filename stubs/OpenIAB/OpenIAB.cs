// Stand-in for the OpenIAB billing plugin (OnePF). No store is reached from here: billing is
// supported, an inventory query lists the app's SKUs (the asked and the mapped ones) with their ids
// as titles and no price, and every purchase fails as unpaid. Only a test may set answerPaid, which makes purchases succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The plugin's events, in the global namespace as the plugin declares them.</summary>
public static class OpenIABEventManager {
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<OnePF.Purchase> purchaseSucceededEvent;
	public static Action<int, string> purchaseFailedEvent;
	public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
	public static Action restoreSucceededEvent;
	public static Action<string> transactionRestoredEvent;
}

namespace OnePF {
	public static class OpenIAB {
		private static readonly Dictionary<string, Dictionary<string, string>> skus = new Dictionary<string, Dictionary<string, string>>();
		private static GameObject eventManager;

		/// <summary>For tests only: the store answers the next purchases as paid.</summary>
		public static bool answerPaid;

		public static GameObject EventManager {
			get { return eventManager != null ? eventManager : (eventManager = new GameObject("OpenIABEventManager")); }
		}

		public static void mapSku(string sku, string storeName, string storeSku) {
			if (!skus.ContainsKey(storeName)) skus[storeName] = new Dictionary<string, string>();
			skus[storeName][sku] = storeSku;
		}

		/// <summary>
		/// The options are ignored and billingSupportedEvent fires at once, inside this call,
		/// whereas the plugin first looks for a store and raises its event later.
		/// </summary>
		public static void init(Options options) {
			if (OpenIABEventManager.billingSupportedEvent != null) OpenIABEventManager.billingSupportedEvent();
		}

		public static void queryInventory(string[] inAppSkus) {
			Inventory inventory = new Inventory();
			foreach (string sku in inAppSkus.Concat(skus.Values.SelectMany(store => store.Keys))) inventory.details[sku] = new SkuDetails { Sku = sku, Title = sku, Description = "", Price = "", CurrencyCode = "" };
			if (OpenIABEventManager.queryInventorySucceededEvent != null) OpenIABEventManager.queryInventorySucceededEvent(inventory);
		}

		public static void purchaseProduct(string sku, string developerPayload = "") {
			if (answerPaid) {
				if (OpenIABEventManager.purchaseSucceededEvent != null) OpenIABEventManager.purchaseSucceededEvent(Purchase.CreateFromSku(sku, developerPayload));
			} else if (OpenIABEventManager.purchaseFailedEvent != null) {
				OpenIABEventManager.purchaseFailedEvent(-1005, "The purchase was not paid.");
			}
		}

		/// <summary>
		/// Every consume succeeds at once with the same purchase, where the plugin asks the store
		/// first.
		/// </summary>
		public static void consumeProduct(Purchase purchase) {
			if (OpenIABEventManager.consumePurchaseSucceededEvent != null) OpenIABEventManager.consumePurchaseSucceededEvent(purchase);
		}
	}


	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options {
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public SearchStrategy storeSearchStrategy;
		public string[] prefferedStoreNames;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class SkuDetails {
		public string Sku, Title, Description, Price, CurrencyCode;
	}

	public class Inventory {
		internal readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
		private readonly List<Purchase> purchases = new List<Purchase>();
		public SkuDetails GetSkuDetails(string sku) { SkuDetails d; return details.TryGetValue(sku, out d) ? d : null; }
		/// <summary>
		/// Nothing ever adds a purchase, so this list is always empty, unlike the plugin's
		/// inventory, which holds the items the user owns.
		/// </summary>
		public List<Purchase> GetAllPurchases() { return purchases; }
	}

	public class Purchase {
		private static int orders;
		public string Sku { get; private set; }
		public string DeveloperPayload { get; private set; }
		public string OrderId { get; private set; }

		public static Purchase CreateFromSku(string sku, string developerPayload = "") {
			return new Purchase { Sku = sku, DeveloperPayload = developerPayload, OrderId = "order." + (++orders) };
		}

		public string Serialize() { return Sku + ";" + DeveloperPayload + ";" + OrderId; }
		public override string ToString() { return "Purchase " + Serialize(); }
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
		public const string STORE_SAMSUNG = "com.samsung.apps";
		public const string STORE_YANDEX = "com.yandex.store";
	}

	public static class OpenIAB_iOS {
		public const string STORE = "appstore";
	}

	public static class OpenIAB_WP8 {
		public const string STORE = "wp8_store";
	}
}
