using Acme.Analytics;
using Acme.Market;
using Acme.Utils;
using System;
using System.Collections.Generic;

namespace Acme.Merchant
{
    /// <summary>
    /// Holds product counts. Triggers let callers be told when a product's amount changes.
    /// </summary>
    public class MerchantInventory
    {
        private readonly GoodsDataBase _goodsDataBase;

        private readonly List<Trigger> _triggers = new List<Trigger>();

        /// <summary>
        /// Pairs a watched product with a callback that gets the product and an amount.
        /// </summary>
        public class Trigger
        {
            public Product Target;
            public Action<Product, int> Callback;
        }

        private void OnInventoryTake(MarketUid uid)
        {
            
        }

        public Product Find(string uid)
        {
            return default; 
        }

        public void Give(Product product, int quantity)
        {
            
        }

        /// <summary>
        /// Gives false here, so every take is reported as refused.
        /// </summary>
        public bool Take(Product product, int quantity)
        {
            return false;
        }

        public void Give(Valuable[] valuables)
        {
            
        }

        /// <summary>
        /// Gives true here for any input, including an empty array.
        /// </summary>
        public bool Take(Valuable[] valuables)
        {
            return true;
        }

        public int Count(Product product)
        {
            return 0;
        }

        public bool Has(Product product) 
        {
            return false;
        }

        public bool Contains(Product product)
        {
            return false;
        }

        public void Set(Product product, int quantity)
        {
            
        }

        static string Uid(Product product)
        {
            return "";
        }

        /// <summary>
        /// Meant to pass product and amount to the callbacks of matching triggers.
        /// </summary>
        public void Announce(Product product, int amount)
        {

        }

        /// <summary>
        /// A trigger is a product paired with a callback. Remove it with the same pair to stop
        /// notifications.
        /// </summary>
        public void AddTrigger(Product product, Action<Product, int> callback)
        {

        }

        public void RemoveTrigger(Product product, Action<Product, int> callback)
        {

        }
    }
}
