/*
 * Holds two JSON shapes for store receipts and a provider that stores purchase callbacks.
 * JsonReceipt mirrors the receipt string that a purchased product carries. UnityInappProvider
 * parses it with JsonUtility and treats a receipt as readable by the subscription manager only
 * when both Store and Payload are set. JsonPayload holds a purchase token. Listen keeps the goods
 * and subscription callbacks in fields and replaces any that were set earlier.
 */
using Acme.Analytics;
using Acme.Merchant;
using System;
using System.Collections.Generic;
using UnityEngine;
using Product = System.Object;
using PurchaseFailureReason = System.Object;
using PurchaseEventArgs = System.Object;

namespace Acme.Market
{
    public class UnityIapProvider
    {
        /// <summary>
        /// The field names must match the receipt's JSON keys exactly, because JsonUtility maps
        /// keys to public fields by name and leaves unmatched fields null.
        /// </summary>
        [Serializable]
        public class JsonReceipt
        {
            public string Store;
            public string TransactionID;
            public string Payload;
        }

        /// <summary>
        /// PurchaseToken follows the same name-matching rule as the fields of JsonReceipt.
        /// </summary>
        [Serializable]
        public class JsonPayload
        {
            public string PurchaseToken;
        }

        private readonly GoodsDataBase _goods;
        private readonly SubscriptionsDataBase _subscribtions;
        private readonly MerchantInventory _inventory;

        private readonly MarketUidsDataBase _uids;

        private readonly List<MarketUid> _awaitGoods = new List<MarketUid>();
        private readonly List<MarketUid> _awaitSubscribtions = new List<MarketUid>();

        private Action<MarketUid> _onCompleteGoods;
        private Action<MarketUid> _onCompleteSubscribtion;
        private Action _onReturn;
        private Action _onFail;

        private object _storeController;
        private object _storeExtensionProvider;

        /// <summary>
        /// Only one pair of callbacks is kept, so a second call replaces both of them.
        /// </summary>
        public void Listen(Action<MarketUid> onGoods, Action<MarketUid> onSubscribtion)
        {
            _onCompleteGoods = onGoods;
            _onCompleteSubscribtion = onSubscribtion;
        }

        public void Unlisten()
        {
        }

        public UnityIapProvider(MarketUidsDataBase uids,
            GoodsDataBase goods, SubscriptionsDataBase subscribtions,
            object analytics, MerchantInventory inventory)
        {
        }

        public void Initialize()
        {
        }

        private bool IsInitialized 
        {
            get
            {
                return false;
            }
        }

        public void Buy(MarketUid uid, Action onReturn, Action onFail = null)
        {

        }

        public void Subscribe(MarketUid uid)
        {

        }

        public void Restore()
        {

        }

        public string Price(MarketUid uid)
        {
            return "";
        }
        public decimal PriceDecimal(MarketUid uid)
        {
            return 0m;
        }

        public string CurencyCode(MarketUid uid)
        {
            return "";
        }

        public void OnInitialized(object controller, object extensions)
        {

        }

        public void OnInitializeFailed(object error)
        {

        }

        public object ProcessPurchase(object args)
        {
            return default;
        }

        private void SendAnalytics(MarketUid uid, PurchaseEventArgs args)
        {
        }

        private bool Validate(PurchaseEventArgs args)
        {
            return false;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {

        }
    }
}
