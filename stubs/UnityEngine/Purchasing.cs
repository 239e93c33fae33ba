// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: a plain stand-in with only the
// members that the store provider calls. It answers unpaid: a purchase fails, a restore finds
// nothing and no subscription is on, until a test's own call to StandInStore.Pay has the account pay
// for a product. Its prices are those the host gives it in StandInStore.Prices; a product without
// one is not available.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum Result
    {
        True,
        False
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void SetDeferredPurchaseListener(Action<Product> action);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder);
            // Unity IAP answers later, once the store has replied; this stub calls OnInitialized
            // or OnInitializeFailed before Initialize returns, and fails only when no product has
            // a price in Prices.
            if (store.products.all.Any(product => product.availableToPurchase)) listener.OnInitialized(store, store);
            else listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; set; }
        public string isoCurrencyCode { get; set; }
        public decimal localizedPrice { get; set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase => metadata != null;
        public string receipt { get; internal set; }
        public bool hasReceipt => receipt != null;
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) => all = products;

        public Product[] all { get; }

        public Product WithID(string id) => all.FirstOrDefault(product => product.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) => purchasedProduct = product;

        public Product purchasedProduct { get; }
    }

    public class SubscriptionManager
    {
        private readonly Product _product;

        /// <summary>
        /// introJson is ignored: Unity's SubscriptionManager reads purchase and expiry data from
        /// the receipt, while this stub counts any receipt as an active subscription.
        /// </summary>
        public SubscriptionManager(Product product, string introJson) => _product = product;

        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo(_product.hasReceipt);
    }

    public class SubscriptionInfo
    {
        private readonly bool _subscribed;

        internal SubscriptionInfo(bool subscribed) => _subscribed = subscribed;

        public Result isSubscribed() => _subscribed ? Result.True : Result.False;
    }

    /// <summary>The store's side: it delivers only what the account has paid for.</summary>
    public class StandInStore : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
    {
        /// <summary>The prices the host gives the store, by store id.</summary>
        public static Dictionary<string, ProductMetadata> Prices = new Dictionary<string, ProductMetadata>();

        private static StandInStore _current;
        private readonly IStoreListener _listener;
        private readonly HashSet<string> _paid = new HashSet<string>();

        internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            _listener = listener;
            products = new ProductCollection(builder.Products.Select(d => new Product(d, Prices.GetValueOrDefault(d.id))).ToArray());
            _current = this;
        }

        public ProductCollection products { get; }

        /// <summary>A test's own call: the account pays for the product in the store last initialized.</summary>
        public static void Pay(string productId) => _current._paid.Add(productId);

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            // Unity IAP answers a purchase later, through the store; here ProcessPurchase or
            // OnPurchaseFailed runs before InitiatePurchase returns.
            if (product != null && product.availableToPurchase && _paid.Contains(productId)) Deliver(product);
            else _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>A consumable is used up once confirmed; the rest stay owned and restorable.</summary>
        public void ConfirmPendingPurchase(Product product)
        {
            if (product.definition.type == ProductType.Consumable) _paid.Remove(product.definition.id);
        }

        public T GetExtension<T>() where T : IStoreExtension => (T) (object) this;

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (var product in products.all.Where(p => p.definition.type != ProductType.Consumable && _paid.Contains(p.definition.id)))
                Deliver(product);
            // The callback here always gets true; in Unity IAP it gets false when the restore
            // fails.
            callback(true);
        }

        /// <summary>The stand-in never defers a purchase.</summary>
        public void SetDeferredPurchaseListener(Action<Product> action)
        {
        }

        private void Deliver(Product product)
        {
            var token = Guid.NewGuid().ToString("N");
            product.receipt = JsonSerializer.Serialize(new {Store = "GooglePlay", TransactionID = token, Payload = JsonSerializer.Serialize(new {PurchaseToken = token})});
            if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) ConfirmPendingPurchase(product);
        }
    }
}
