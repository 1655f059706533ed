// Stand-in for Unity IAP (UnityEngine.Purchasing) over a billing service that answers unpaid unless a test sets StoreStandIn.Paid.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
	public enum InitializationFailureReason { NoProductsAvailable }

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class ProductMetadata
	{
		public decimal localizedPrice { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> defs = new List<ProductDefinition>();
		/// <summary>
		/// The modules passed in are ignored, and the builder keeps only product ids, dropping the
		/// product type.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			defs.Add(new ProductDefinition { id = id });
			return this;
		}
	}

	// The billing service behind the store: its catalog (the prices the store console holds) and the switch a test sets.
	public static class StoreStandIn
	{
		public static bool Paid;
		public const string SigningKey = "store-signing-key-0001";
		public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal> {
			{ "gem_1", 1100 }, { "gem_2", 5500 }, { "gem_3", 11000 },
			{ "package_cha_1", 5500 }, { "package_cha_2", 5500 }, { "package_weapon_1", 3300 }, { "package_weapon_2", 3300 } };
		internal static readonly List<Action> later = new List<Action>();

		static StoreStandIn()
		{
			Engine.Frame += () => { Action[] now = later.ToArray(); later.Clear(); foreach (Action a in now) a(); };
			Engine.Resetting += () => { Paid = false; later.Clear(); };
		}

		public static string Sign(string data)
		{
			// The signature is a Base64 HMAC-SHA256 of the purchase JSON under SigningKey, while
			// Google Play signs purchase data with an RSA key.
			using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(SigningKey)))
				return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(data)));
		}
	}

	class Controller : IStoreController
	{
		public ProductCollection products { get; } = new ProductCollection();
		public IStoreListener listener;

		public void InitiatePurchase(Product product)
		{
			StoreStandIn.later.Add(() => {
				if (product == null || !product.availableToPurchase) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
				if (!StoreStandIn.Paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
				string n = Guid.NewGuid().ToString("N").Substring(0, 16);
				string json = JsonConvert.SerializeObject(new Dictionary<string, object> {
					{ "orderId", "GPA." + n }, { "productId", product.definition.id }, { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
					{ "purchaseState", 0 }, { "purchaseToken", "token-" + n } });
				string payload = JsonConvert.SerializeObject(new Dictionary<string, string> { { "json", json }, { "signature", StoreStandIn.Sign(json) } });
				product.receipt = JsonConvert.SerializeObject(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", "GPA." + n }, { "Payload", payload } });
				// The result returned by ProcessPurchase is ignored, so a purchase counts as
				// complete whatever the listener returns.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			});
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Controller c = new Controller { listener = listener };
			foreach (ProductDefinition d in builder.defs)
			{
				bool known = StoreStandIn.Prices.TryGetValue(d.id, out decimal price);
				// An id missing from Prices is unavailable and priced 0, and every product is
				// priced in KRW whatever the locale.
				c.products.list.Add(new Product { definition = d, availableToPurchase = known, metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = "KRW" } });
			}
			StoreStandIn.later.Add(() => {
				if (c.products.list.Exists(p => p.availableToPurchase)) listener.OnInitialized(c, new Extensions());
				else listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			});
		}

		class Extensions : IExtensionProvider { }
	}
}
