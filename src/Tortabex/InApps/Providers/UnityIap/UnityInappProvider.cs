using System;
using Acme.Merchant;
using Acme.Market;
using Product = System.Object;
using PurchaseFailureReason = System.Object;
using PurchaseEventArgs = System.Object;
using ProductMetadata = System.Object;
using Store = System.Object;

namespace Tortabex.InApps.Providers.UnityIap
{
    /// <summary>
    /// Second store provider. Its purchase, restore and metadata calls are all keyed by MarketUid.
    /// </summary>
    public class UnityInappProvider
    {
        public UnityInappProvider(GoodsDataBase goodsDataBase,
                        SubscriptionsDataBase subscriptionsDataBase,
                        MarketUidsDataBase marketUidDataBaseDataBase)
        {
        }

        public void Buy(MarketUid uid) 
        {

        }


        /// <summary>
        /// Gives false here, so any purchase gated on it is refused.
        /// </summary>
        public bool CanBuy(MarketUid uid)
        {
            return false;
        }

        public void Restore(Action<bool> onRestoreComplete)
        { 
            
        }

        bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
        {
            return false;
        }

        /// <summary>
        /// The handlers are for initialisation, a finished purchase (with its data), a failed
        /// purchase and a deferred purchase.
        /// </summary>
        public void Initialize(Action<bool> onInitialize,
                                Action<MarketUid, object> onBought,
                                Action<MarketUid> onBoughtFail,
                                Action<MarketUid> onDeferred ) 
        {
        }

        public void OnInitialized(object controller, object extensions)
        {
            
        }

        public object GetMetaData(MarketUid uid)
        {
            return default;
        }

        public void CompleteProduct(Product product)
        {
        }

        public void OnInitializeFailed(object error)
        {
        }

        public object ProcessPurchase(object purchaseEventArgs)
        {
            return default;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
        {

        }

        private void OnDeferred(Product product)
        {
        }


        /// <summary>
        /// The product is always set to null and null is returned, so callers must handle a missing
        /// result.
        /// </summary>
        public object GetSubscriptionData(MarketUid uid, out Product product)
        {
            product = null;
            return null;
        }

    }
}
