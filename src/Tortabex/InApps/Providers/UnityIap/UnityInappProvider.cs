/*
 * Connects Unity IAP to the market catalogs. Initialize registers each MarketUid found among goods
 * or subscriptions under its id for the current platform, which is the Android id in the editor,
 * and then starts Unity IAP. Unity IAP answers through OnInitialized or OnInitializeFailed, and
 * both pass the result on to the stored callback. Store events name products by platform id, so
 * ProcessPurchase, OnPurchaseFailed and OnDeferred map them back to a MarketUid with ByProduct.
 * Buy, Restore and CompleteProduct need the controller and extensions that OnInitialized stores.
 * Before that, CanBuy, GetMetaData and GetSubscriptionData return false or null.
 */
using System;
using Acme.Merchant;
using Acme.Market;
using UnityEngine;
using UnityEngine.Purchasing;
using Product = UnityEngine.Purchasing.Product;

namespace Tortabex.InApps.Providers.UnityIap
{
    public class UnityInappProvider : IStoreListener
    {
        private readonly GoodsDataBase _goodsDataBase;
        private readonly SubscriptionsDataBase _subscriptionsDataBase;
        private readonly MarketUidsDataBase _marketUidDataBase;

        /// <summary>
        /// Set by Initialize. The store callbacks invoke these without null checks, so Initialize
        /// must supply every one of them.
        /// </summary>
        private Action<bool> _onInitialize;
        private Action<MarketUid, object> _onBought;
        private Action<MarketUid> _onBoughtFail;
        private Action<MarketUid> _onDeferred;
        private IStoreController _controller;
        private IExtensionProvider _extensions;

        public UnityInappProvider(GoodsDataBase goodsDataBase,
                        SubscriptionsDataBase subscriptionsDataBase,
                        MarketUidsDataBase marketUidDataBase)
        {
            _goodsDataBase = goodsDataBase;
            _subscriptionsDataBase = subscriptionsDataBase;
            _marketUidDataBase = marketUidDataBase;
        }

        public void Buy(MarketUid uid) 
        {
            // Uses the same platform id that Initialize registered. The outcome arrives later
            // through ProcessPurchase or OnPurchaseFailed.
            _controller.InitiatePurchase(uid.PlatformUid);
        }


        /// <summary>
        /// The store is up and offers the product.
        /// </summary>
        public bool CanBuy(MarketUid uid)
        {
            var product = _controller?.products.WithID(uid.PlatformUid);
            return product != null && product.availableToPurchase;
        }

        public void Restore(Action<bool> onRestoreComplete)
        { 
            // Uses the Google Play extension, and onRestoreComplete receives its success flag.
            _extensions.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(onRestoreComplete);
        }

        /// <summary>
        /// A receipt that names its store and holds a payload.
        /// </summary>
        bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
        {
            // JsonUtility leaves missing keys null, and IsNullOrEmpty treats them as absent.
            var json = JsonUtility.FromJson<UnityIapProvider.JsonReceipt>(receipt);
            return !string.IsNullOrEmpty(json.Store) && !string.IsNullOrEmpty(json.Payload);
        }

        public void Initialize(Action<bool> onInitialize,
                                Action<MarketUid, object> onBought,
                                Action<MarketUid> onBoughtFail,
                                Action<MarketUid> onDeferred ) 
        {
            _onInitialize = onInitialize;
            _onBought = onBought;
            _onBoughtFail = onBoughtFail;
            _onDeferred = onDeferred;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var uid in _marketUidDataBase.All)
            {
                // Goods take precedence: a uid in both catalogs is registered according to its
                // Consumable flag, and a uid in neither is skipped. For example, goods "gems" with
                // Consumable true is added as Consumable under its platform id.
                var goods = _goodsDataBase.Get(uid.Uid);
                if (goods != null)
                    builder.AddProduct(uid.PlatformUid, goods.Consumable ? ProductType.Consumable : ProductType.NonConsumable);
                else if (_subscriptionsDataBase.Get(uid.Uid) != null)
                    builder.AddProduct(uid.PlatformUid, ProductType.Subscription);
            }
            // The result arrives later through OnInitialized or OnInitializeFailed on this
            // listener.
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;
            // The deferred listener is set before success is reported, so the caller never sees an
            // initialized store without it.
            extensions.GetExtension<IGooglePlayStoreExtensions>().SetDeferredPurchaseListener(OnDeferred);
            // The controller and extensions are stored first, so the callback can already call
            // Buy.
            _onInitialize(true);
        }

        public ProductMetadata GetMetaData(MarketUid uid)
        {
            return _controller?.products.WithID(uid.PlatformUid)?.metadata;
        }

        public void CompleteProduct(Product product)
        {
            _controller.ConfirmPendingPurchase(product);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _onInitialize(false);
        }

        /// <summary>
        /// The purchase stays pending until CompleteProduct confirms it.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEventArgs)
        {
            // ByProduct returns null for an id that no MarketUid lists, and onBought then receives
            // that null.
            _onBought(_marketUidDataBase.ByProduct(purchaseEventArgs.purchasedProduct.definition.id), purchaseEventArgs.purchasedProduct);
            // Unity IAP delivers transactions that are still pending again after a restart, so
            // onBought can see the same purchase more than once.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
        {
            // Maps the id the same way as ProcessPurchase, so onBoughtFail can also receive null.
            _onBoughtFail(_marketUidDataBase.ByProduct(product.definition.id));
        }

        private void OnDeferred(Product product)
        {
            _onDeferred(_marketUidDataBase.ByProduct(product.definition.id));
        }


        /// <summary>
        /// Null, with the product, while the product has no receipt that the subscription manager
        /// can read; product is null before the store is up.
        /// </summary>
        public SubscriptionInfo GetSubscriptionData(MarketUid uid, out Product product)
        {
            product = _controller?.products.WithID(uid.PlatformUid);
            if (product == null || !product.hasReceipt || !checkIfProductIsAvailableForSubscriptionManager(product.receipt))
                return null;
            // The second argument, the intro-price JSON, is passed as null.
            return new SubscriptionManager(product, null).getSubscriptionInfo();
        }

    }
}
