// Stand-in for the engine's in-app purchasing module (UnityEngine.Purchasing). No store is reached: the
// products come from `StoreListing` (what the store console lists; the host fills it) and every purchase
// is declined unless a test's own call sets `UnityPurchasing.paid` (it pays for one purchase). Not the module.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, ProductUnavailable, Unknown }

	public class ProductMetadata
	{
		public string localizedTitle, localizedDescription, isoCurrencyCode, localizedPriceString;
		public decimal localizedPrice;
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) { foreach (Product p in all) if (p.definition.id == id) return p; return null; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	/// <summary>What the store console lists: title, price and currency per product id.</summary>
	public static class StoreListing
	{
		public static readonly Dictionary<string, ProductMetadata> products = new Dictionary<string, ProductMetadata>();
	}

	public static class UnityPurchasing
	{
		/// <summary>Set only by a test: the next purchase is paid.</summary>
		public static bool paid;

		/// <summary>Answers at once with the listed products among those asked for.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> found = new List<Product>();
			foreach (ProductDefinition d in builder.products)
			{
				ProductMetadata m;
				if (StoreListing.products.TryGetValue(d.id, out m)) found.Add(new Product { definition = d, metadata = m });
			}
			if (found.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else listener.OnInitialized(new Controller { listener = listener, products = new ProductCollection { all = found.ToArray() } }, null);
		}

		class Controller : IStoreController
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }
			public void InitiatePurchase(Product product)
			{
				if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
				paid = false;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
