// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes with the products it was
// given, without prices, and every purchase fails as unpaid. Only a test may set answerPaidForTests,
// which makes purchases succeed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable {
		private readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string store in stores) ids[store] = id; }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition {
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata {
		public string localizedPriceString = "", localizedTitle = "", localizedDescription = "";
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
		public bool hasReceipt;
	}

	public class ProductCollection {
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public interface IPurchasingModule {}

	public class StandardPurchasingModule : IPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal readonly ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) {
			// The store IDs are ignored: storeSpecificId is always the product id, while Unity
			// takes it from the IDs for the current store.
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
			return this;
		}
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension {}

	public interface IAppleExtensions : IStoreExtension {
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing {
		/// <summary>For tests only: the store answers the next purchases as paid.</summary>
		public static bool answerPaidForTests;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, builder.products);
			// Calls back at once, inside Initialize; Unity answers asynchronously once the store
			// replies.
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions {
			private readonly IStoreListener listener;
			public ProductCollection products { get; private set; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }
			public void InitiatePurchase(Product product) {
				if (answerPaidForTests) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			/// <summary>
			/// The callback is dropped, so nothing is ever deferred; Unity calls it for App Store
			/// purchases awaiting approval.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback) {}
		}
	}
}
