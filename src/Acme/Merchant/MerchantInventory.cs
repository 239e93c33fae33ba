using Acme.Analytics;
using Acme.Market;
using Acme.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Acme.Merchant
{
    /// <summary>
    /// Holds product counts in PlayerPrefs. Triggers let callers be told when a product's amount
    /// changes.
    /// </summary>
    public class MerchantInventory
    {
        private readonly GoodsDataBase _goodsDataBase;
        private readonly IGet<Product> _products;

        private readonly List<Trigger> _triggers = new List<Trigger>();

        /// <summary>
        /// Pairs a watched product with a callback that gets the product and an amount.
        /// </summary>
        public class Trigger
        {
            public Product Target;
            public Action<Product, int> Callback;
        }

        public MerchantInventory(GoodsDataBase goodsDataBase, IGet<Product> products, MarketController market)
        {
            _goodsDataBase = goodsDataBase;
            _products = products;
            market.OnInventoryTake += OnInventoryTake;
        }

        /// <summary>
        /// Gives the reward of goods bought in the store.
        /// </summary>
        private void OnInventoryTake(MarketUid uid)
        {
            var goods = _goodsDataBase.Get(uid.Uid);
            if (goods != null) Give(goods.Reward);
        }

        public Product Find(string uid)
        {
            return _products.Get(uid);
        }

        public void Give(Product product, int quantity)
        {
            Set(product, Count(product) + quantity);
        }

        /// <summary>
        /// Refuses, changing nothing, when there is less than the quantity.
        /// </summary>
        public bool Take(Product product, int quantity)
        {
            if (Count(product) < quantity) return false;
            Set(product, Count(product) - quantity);
            return true;
        }

        public void Give(Valuable[] valuables)
        {
            foreach (var valuable in valuables)
                Give(valuable.Product, valuable.Amount);
        }

        /// <summary>
        /// Takes all or nothing: refuses when any product, summed over the array, falls short.
        /// </summary>
        public bool Take(Valuable[] valuables)
        {
            if (!valuables.GroupBy(v => v.Product.Uid).All(g => Count(g.First().Product) >= g.Sum(v => v.Amount)))
                return false;
            foreach (var valuable in valuables)
                Take(valuable.Product, valuable.Amount);
            return true;
        }

        public int Count(Product product)
        {
            return PlayerPrefs.GetInt(Uid(product));
        }

        public bool Has(Product product) 
        {
            return Count(product) > 0;
        }

        /// <summary>
        /// Whether the product's count was ever set.
        /// </summary>
        public bool Contains(Product product)
        {
            return PlayerPrefs.HasKey(Uid(product));
        }

        public void Set(Product product, int quantity)
        {
            PlayerPrefs.SetInt(Uid(product), quantity);
            Announce(product, quantity);
        }

        static string Uid(Product product)
        {
            return "Inventory." + product.Uid;
        }

        /// <summary>
        /// Passes product and amount to the callbacks of the triggers that watch it.
        /// </summary>
        public void Announce(Product product, int amount)
        {
            foreach (var trigger in _triggers.Where(t => t.Target.Uid == product.Uid).ToArray())
                trigger.Callback(product, amount);
        }

        /// <summary>
        /// A trigger is a product paired with a callback. Remove it with the same pair to stop
        /// notifications.
        /// </summary>
        public void AddTrigger(Product product, Action<Product, int> callback)
        {
            _triggers.Add(new Trigger {Target = product, Callback = callback});
        }

        public void RemoveTrigger(Product product, Action<Product, int> callback)
        {
            _triggers.RemoveAll(t => t.Target.Uid == product.Uid && t.Callback == callback);
        }
    }
}
