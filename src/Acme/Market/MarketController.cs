using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Tortabex.InApps.Providers.UnityIap;
using UnityEngine.Purchasing;
using Zenject;
using Debug = Acme.Utils.Debug;

namespace Acme.Market
{
    /// <summary>
    /// The real-money store: buys goods and subscriptions through the store provider, tells
    /// OnInventoryTake of goods to give, and has restored purchases validated.
    /// </summary>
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
        private readonly UnityInappProvider _provider;
        private readonly IValidationProvider _validator;

        public MarketController(MarketUidsDataBase uids, GoodsDataBase goods, SubscriptionsDataBase subscriptions,
            UnityInappProvider provider, IValidationProvider validator)
        {
            _uids = uids;
            _goods = goods;
            _subscriptions = subscriptions;
            _provider = provider;
            _validator = validator;
            _onInitialize = new HashSet<Action<bool>>();
            _await = new Dictionary<MarketUid, Action<Response>>();
            _subInfo = new Dictionary<Subscription, object>();
            _restored = new Dictionary<string, object>();
        }

        public void Initialize()
        {
            _provider.Initialize(OnInitialize, OnBought, OnBoughtFail, OnDeferred);
        }
        

        private void OnInitialize(bool success)
        {
            _isStoreInitialized = success;
            foreach (var onInitialize in _onInitialize)
                onInitialize(success);
            _onInitialize.Clear();
        }

        /// <summary>
        /// Calls back at once when the store is up, else once it has tried to start.
        /// </summary>
        public void ListenInitialize(Action<bool> onInitialize)
        {
            if (_isStoreInitialized) onInitialize(true);
            else _onInitialize.Add(onInitialize);
        }

        private void OnDeferred(MarketUid uid)
        {
            Answer(uid, Response.Deferred);
        }

        private void OnBoughtFail(MarketUid uid)
        {
            Answer(uid, Response.Fail);
        }

        private void Answer(MarketUid uid, Response response)
        {
            if (!_await.TryGetValue(uid, out var onComplete)) return;
            _await.Remove(uid);
            onComplete(response);
        }

        public void Buy(string uid, Action<Goods, Response> onComplete)
        {
            Buy(_goods.Get(uid), onComplete);
        }
        

        public void Buy(Goods goods, Action<Goods, Response> onComplete)
        {
            var uid = _uids.Get(goods.Uid);
            _await[uid] = response => onComplete?.Invoke(goods, response);
            _provider.Buy(uid);
        }

        public void Subscribe(string uid, Action<Subscription, Response> onComplete)
        {
            Subscribe(_subscriptions.Get(uid), onComplete);
        }
       
        
        public void Subscribe(Subscription subscription, Action<Subscription, Response> onComplete)
        {
            var uid = _uids.Get(subscription.Uid);
            _await[uid] = response => onComplete?.Invoke(subscription, response);
            _provider.Buy(uid);
        }

        /// <summary>
        /// False until the store is up and while it does not offer the item.
        /// </summary>
        public bool CanBuy(Goods goods)
        {
            return _provider.CanBuy(_uids.Get(goods.Uid));
        }

        public bool CanBuy(Subscription subscription)
        {
            return _provider.CanBuy(_uids.Get(subscription.Uid));
        }
        
        public void Restore()
        {
            _provider.Restore(success => Debug.Log("[MarketController] Restore| success=" + success));
        }
        

        /// <summary>
        /// The Price, CurrencyCode and LocalizedCurrency methods return an empty string, never
        /// null: empty while the store has no metadata for the item.
        /// </summary>
        public string Price(string uid)
        {
            return MetaData(uid)?.localizedPriceString ?? "";
        }

        public string Price(Goods goods)
        {
            return Price(goods.Uid);
        }

        public string Price(Subscription sub)
        {
            return Price(sub.Uid);
        }

        public string CurrencyCode(Goods goods)
        {
            return MetaData(goods.Uid)?.isoCurrencyCode ?? "";
        }

        public string CurrencyCode(Subscription sub)
        {
            return MetaData(sub.Uid)?.isoCurrencyCode ?? "";
        }
        
        /// <summary>
        /// The localized price without its amount, e.g. "$" of "$0.99".
        /// </summary>
        public string LocalizedCurrency(Goods goods)
        {
            return Regex.Replace(Price(goods), @"[\d.,\s]", "");
        }
        
        public string LocalizedCurrency(Subscription sub)
        {
            return Regex.Replace(Price(sub), @"[\d.,\s]", "");
        }

        /// <summary>
        /// decimal.Zero while the store has no metadata for the item.
        /// </summary>
        public decimal PriceDecimal(Goods goods)
        {
            return MetaData(goods.Uid)?.localizedPrice ?? decimal.Zero;
        }

        public decimal PriceDecimal(Subscription sub)
        {
            return MetaData(sub.Uid)?.localizedPrice ?? decimal.Zero;
        }

        private ProductMetadata MetaData(string uid)
        {
            return _provider.GetMetaData(_uids.Get(uid));
        }

        /// <summary>
        /// Whether the store holds a running subscription; onComplete gets Success for one and
        /// Fail otherwise.
        /// </summary>
        public bool IsSubscriptionEnabled(string uid, Action<Subscription, Response> onComplete = null)
        {
            return IsSubscriptionEnabled(_subscriptions.Get(uid), onComplete);
        }
        
        public bool IsSubscriptionEnabled(Subscription subscription, Action<Subscription, Response> onComplete)
        {
            var enabled = GetSubscriptionData(subscription, null) is SubscriptionInfo info && info.isSubscribed() == Result.True;
            onComplete?.Invoke(subscription, enabled ? Response.Success : Response.Fail);
            return enabled;
        }
        
        /// <summary>
        /// A bought item is answered to its Buy or Subscribe and completed; goods go to
        /// OnInventoryTake first. One that no Buy waits for is a restored purchase: its receipt is
        /// validated.
        /// </summary>
        private void OnBought(MarketUid uid, object product)
        {
            if (!_await.ContainsKey(uid))
            {
                _validator.Validate(((Product) product).receipt, response => OnRestoreValidationComplete(product, response));
                return;
            }
            if (_goods.Get(uid.Uid) != null)
                OnInventoryTake?.Invoke(uid);
            _provider.CompleteProduct((Product) product);
            Answer(uid, Response.Success);
        }
        

        private void OnRestoreValidationComplete(object product, ResponseJson response)
        {
            var id = ((Product) product).definition.id;
            _restored[id] = product;
            if (!response.Valid) return;
            OnInventoryTake?.Invoke(_uids.ByProduct(id));
            _provider.CompleteProduct((Product) product);
        }

        /// <summary>
        /// The store's SubscriptionInfo, kept in _subInfo; null while the store holds no receipt
        /// for it. onComplete gets Success with data and Fail without.
        /// </summary>
        public object GetSubscriptionData(string uid, Action<Subscription, Response> onComplete = null)
        {
            return GetSubscriptionData(_subscriptions.Get(uid), onComplete);
        }

        public object GetSubscriptionData(Subscription subscription, Action<Subscription, Response> onComplete)
        {
            var info = _provider.GetSubscriptionData(_uids.Get(subscription.Uid), out _);
            _subInfo[subscription] = info;
            onComplete?.Invoke(subscription, info != null ? Response.Success : Response.Fail);
            return info;
        }
    }
}
