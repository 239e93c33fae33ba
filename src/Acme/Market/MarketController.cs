using System;
using System.Collections.Generic;
using Zenject;

namespace Acme.Market
{
    public class MarketController : IInitializable
    {
        public event TakeSignature OnInventoryTake;

        private readonly MarketUidsDataBase _uids;
        private readonly GoodsDataBase _goods;
        private readonly SubscriptionsDataBase _subscriptions;
        private readonly HashSet<Action<bool>> _onInitialize;

        private readonly Dictionary<MarketUid, Action<Response>> _await;

        private bool _isStoreInitialized;
        private readonly Dictionary<Subscription, object> _subInfo;
        private readonly Dictionary<string, object> _restored;
        public void Initialize()
        {
            
        }
        

        private void OnInitialize(bool success)
        {
            
        }

        public void ListenInitialize(Action<bool> onInitialize)
        {
            
        }

        private void OnDeferred(MarketUid uid)
        {

        }

        private void OnBoughtFail(MarketUid uid)
        {

        }

        public void Buy(string uid, Action<Goods, Response> onComplete)
        {

        }
        

        public void Buy(Goods goods, Action<Goods, Response> onComplete)
        {

        }

        public void Subscribe(string uid, Action<Subscription, Response> onComplete)
        {

        }
       
        
        public void Subscribe(Subscription subscription, Action<Subscription, Response> onComplete)
        {

        }

        /// <summary>
        /// Returns false for every goods item, so callers that check it never start a purchase.
        /// </summary>
        public bool CanBuy(Goods goods)
        {
            return false;
        }

        public bool CanBuy(Subscription subscription)
        {
            return false;
        }
        
        public void Restore()
        {

        }
        

        /// <summary>
        /// The Price, CurrencyCode and LocalizedCurrency methods return an empty string, never
        /// null.
        /// </summary>
        public string Price(string uid)
        {
            return "";
        }

        public string Price(Goods goods)
        {
            return "";
        }

        public string Price(Subscription sub)
        {
            return "";
        }

        public string CurrencyCode(Goods goods)
        {
            return "";
        }

        public string CurrencyCode(Subscription sub)
        {
            return "";
        }
        
        public string LocalizedCurrency(Goods goods)
        {
            return "";
        }
        
        public string LocalizedCurrency(Subscription sub)
        {
            return "";
        }

        /// <summary>
        /// Reports decimal.Zero for every goods item and subscription.
        /// </summary>
        public decimal PriceDecimal(Goods goods)
        {
            return decimal.Zero;
        }

        public decimal PriceDecimal(Subscription sub)
        {
            return decimal.Zero;
        }

        /// <summary>
        /// Always returns false and never invokes onComplete, so callers must not wait on the
        /// callback.
        /// </summary>
        public bool IsSubscriptionEnabled(string uid, Action<Subscription, Response> onComplete = null)
        {
            return false;
        }
        
        public bool IsSubscriptionEnabled(Subscription subscription, Action<Subscription, Response> onComplete)
        {
            return false;
        }
        
        private void OnBought(MarketUid uid, object product)
        {

        }
        

        private void OnRestoreValidationComplete(object product, ResponseJson response)
        {

        }

        /// <summary>
        /// Always returns null, and onComplete is never called. Callers must handle null.
        /// </summary>
        public object GetSubscriptionData(string uid, Action<Subscription, Response> onComplete = null)
        {
            return null;
        }

        public object GetSubscriptionData(Subscription subscription, Action<Subscription, Response> onComplete)
        {
            return null;
        }
    }
}
