// Stand-in for Unity IAP (UnityEngine.Purchasing), the in-app billing. It initializes with the products it is
// given and answers every purchase unpaid (OnPurchaseFailed with PaymentDeclined). Only a test's own call to
// StandardPurchasingModule.TestPay makes it pay: it then hands the listener a purchase with a receipt it issues.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
	}

	public enum FakeStoreUIMode
	{
		StandardUser,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown,
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product, string payload);
	}

	public interface IExtensionProvider
	{
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	// Store-specific ids of a product, as product id and the stores it has that id in.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				ids.Add(new KeyValuePair<string, string>(store, id));
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public class ProductCollection
	{
		readonly Product[] products;

		internal ProductCollection(Product[] products)
		{
			this.products = products;
		}

		public Product WithID(string id)
		{
			foreach (Product product in products)
			{
				if (product.definition.id == id)
				{
					return product;
				}
			}
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule instance;

		public FakeStoreUIMode useFakeStoreUIMode { get; set; }

		public static StandardPurchasingModule Instance()
		{
			if (instance == null)
			{
				instance = new StandardPurchasingModule();
			}
			return instance;
		}

		// For tests only: the store pays for the product (by its id) as if the player had bought it, and hands
		// the purchase, with a receipt the store issues, to the listener's ProcessPurchase. Nothing else makes it pay.
		public static PurchaseProcessingResult TestPay(string productId)
		{
			StoreController controller = StoreController.current;
			if (controller == null)
			{
				throw new InvalidOperationException("The store is not initialized.");
			}
			Product product = controller.products.WithID(productId);
			if (product == null)
			{
				throw new ArgumentException("No such product: " + productId);
			}
			controller.pay(product);
			return controller.listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			Product[] products = new Product[builder.products.Count];
			for (int i = 0; i < products.Length; ++i)
			{
				products[i] = new Product(builder.products[i]);
			}
			StoreController controller = new StoreController(listener, new ProductCollection(products));
			StoreController.current = controller;
			listener.OnInitialized(controller, new ExtensionProvider());
		}
	}

	class ExtensionProvider : IExtensionProvider
	{
	}

	class StoreController : IStoreController
	{
		internal static StoreController current;

		internal readonly IStoreListener listener;
		readonly ProductCollection product_collection;
		readonly Dictionary<string, string> payloads = new Dictionary<string, string>();

		internal StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			product_collection = products;
		}

		public ProductCollection products
		{
			get { return product_collection; }
		}

		// Every purchase goes unpaid.
		public void InitiatePurchase(Product product, string payload)
		{
			payloads[product.definition.id] = payload ?? string.Empty;
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		// Gives the product a new transaction and a Google Play receipt for it, and keeps the receipt as issued.
		internal void pay(Product product)
		{
			string transaction_id = "stand-in." + Guid.NewGuid().ToString("N");
			string payload;
			payloads.TryGetValue(product.definition.id, out payload);
			DateTime purchase_date = DateTime.UtcNow;
			string package_name = Application.identifier;

			string json = "{"
				+ "\"orderId\":" + quote(transaction_id)
				+ ",\"packageName\":" + quote(package_name)
				+ ",\"productId\":" + quote(product.definition.id)
				+ ",\"purchaseTime\":" + new DateTimeOffset(purchase_date).ToUnixTimeMilliseconds()
				+ ",\"purchaseState\":0"
				+ ",\"developerPayload\":" + quote(payload ?? string.Empty)
				+ ",\"purchaseToken\":" + quote(transaction_id)
				+ "}";
			string google_payload = "{\"json\":" + quote(json) + ",\"signature\":" + quote("stand-in-unsigned") + "}";
			string receipt = "{\"Store\":" + quote(GooglePlay.Name) + ",\"TransactionID\":" + quote(transaction_id) + ",\"Payload\":" + quote(google_payload) + "}";

			product.transactionID = transaction_id;
			product.receipt = receipt;
			IssuedReceipts.add(receipt, new GooglePlayReceipt(product.definition.id, transaction_id, package_name, transaction_id, purchase_date, GooglePurchaseState.Purchased));
		}

		static string quote(string value)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}
}
