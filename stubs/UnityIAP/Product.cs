// Stand-in for Unity IAP (UnityEngine.Purchasing), billing: the products of the store, which knows no prices.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public class Product {
		// A product of the store: the id, no price, and on sale.
		public Product (string id) {
			definition = new ProductDefinition (id);
			metadata = new ProductMetadata ();
			availableToPurchase = true;
		}

		public ProductDefinition definition { get; }

		public ProductMetadata metadata { get; }

		public bool availableToPurchase { get; }
	}

	public class ProductDefinition {
		internal ProductDefinition (string id) {
			this.id = id;
		}

		public string id { get; }
	}

	public class ProductMetadata {
		internal ProductMetadata () {}

		public string localizedPriceString { get { return ""; } }
	}

	public class ProductCollection {
		readonly List<Product> products;

		internal ProductCollection (List<Product> products) {
			this.products = products;
		}

		// null where the id is unknown.
		public Product WithID (string id) {
			return products.Find (product => product.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public PurchaseEventArgs (Product purchasedProduct) {
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
	}
}
