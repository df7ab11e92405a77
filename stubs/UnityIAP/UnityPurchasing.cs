// Stand-in for Unity IAP (UnityEngine.Purchasing), billing: a store that initialises with the products it is given, knows no prices, declines every purchase and restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public interface IPurchasingModule {}

	public class StandardPurchasingModule : IPurchasingModule {
		StandardPurchasingModule () {}

		public static StandardPurchasingModule Instance () {
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder {
		internal readonly List<string> ids = new List<string> ();

		ConfigurationBuilder () {}

		/// <summary>
		/// The modules are ignored and the builder starts empty, whereas the real builder takes its
		/// store setup from the module it is given.
		/// </summary>
		public static ConfigurationBuilder Instance (IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder ();
		}

		/// <summary>
		/// The product type is dropped and only the id is kept, whereas the real builder records
		/// the type in each product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			if (!ids.Contains (id))
				ids.Add (id);
			return this;
		}
	}

	public static class UnityPurchasing {
		// Answers at once: the store is ready with one product per id added.
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			List<Product> products = new List<Product> ();
			foreach (string id in builder.ids)
				products.Add (new Product (id));
			listener.OnInitialized (new StandInStoreController (listener, new ProductCollection (products)), new StandInExtensionProvider ());
		}
	}

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T> () where T : IStoreExtension;
	}

	public interface IStoreExtension {}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions (Action<bool> callback);
	}

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum ProductType { Consumable, NonConsumable, Subscription }

	// The stand-in store: nobody pays, every purchase is declined.
	class StandInStoreController : IStoreController {
		readonly IStoreListener listener;

		public StandInStoreController (IStoreListener listener, ProductCollection products) {
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; }

		public void InitiatePurchase (Product product) {
			listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
		}
	}

	class StandInExtensionProvider : IExtensionProvider {
		readonly IStoreExtension apple = new StandInAppleExtensions ();

		public T GetExtension<T> () where T : IStoreExtension {
			return apple is T extension ? extension : default (T);
		}
	}

	// Nothing was ever bought, so a restore succeeds and restores nothing.
	class StandInAppleExtensions : IAppleExtensions {
		public void RestoreTransactions (Action<bool> callback) {
			if (callback != null)
				callback (true);
		}
	}
}
