// Stand-in for Unity IAP (UnityEngine.Purchasing): the configuration builder, store IDs and the
// products. Initialize answers OnInitialized at once with the added products; every purchase
// answers unpaid (OnPurchaseFailed, UserCancelled). Only a test's own call,
// UnityPurchasing.CompleteForTest(id), completes one: it reaches the listener's ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { UserCancelled }
	public enum InitializationFailureReason { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	// Store-specific product ids: { id, store name } pairs.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
		public void Add(string id, string store) => byStore[store] = id;
		public bool TryGet(string store, out string id) => byStore.TryGetValue(store, out id);
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		// The phone here is Android: the store-specific id is the Google Play one.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			if (storeIDs != null && storeIDs.TryGet(GooglePlay.Name, out string g)) storeId = g;
			definitions.Add(new ProductDefinition(id, storeId));
			return this;
		}
	}

	public class ProductDefinition
	{
		public readonly string id;
		public readonly string storeSpecificId;
		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id; this.storeSpecificId = storeSpecificId;
		}
	}

	// The store's description of a product. No real store listing exists: every product reports
	// the price "$0.99" (a test may set another).
	public class ProductMetadata
	{
		public string localizedPriceString = "$0.99";
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		public readonly ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		public readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.Find(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		// The listener and products of the last Initialize (null before it).
		public static IStoreListener Listener;
		public static IStoreController Controller;
		// Product ids of every purchase the game started (each answered unpaid).
		public static readonly List<string> PurchasesStarted = new List<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			foreach (ProductDefinition d in builder.definitions) store.products.all.Add(new Product(d));
			Listener = listener;
			Controller = store;
			listener.OnInitialized(store, store);
		}

		// Test only: the store reports the product as paid; returns the listener's answer.
		public static PurchaseProcessingResult CompleteForTest(string productId)
		{
			if (Controller == null) throw new InvalidOperationException("the store was not initialized");
			Product product = Controller.products.WithID(productId);
			if (product == null) throw new ArgumentException("no product " + productId);
			return Listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public static void Reset()
		{
			Listener = null;
			Controller = null;
			PurchasesStarted.Clear();
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			readonly ProductCollection collection = new ProductCollection();
			public Store(IStoreListener listener) { this.listener = listener; }

			public ProductCollection products => collection;

			public void InitiatePurchase(Product product)
			{
				PurchasesStarted.Add(product.definition.id);
				listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
			}

			public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

			// Nothing to restore: answers false.
			public void RestoreTransactions(Action<bool> callback) => callback(false);
		}
	}
}
