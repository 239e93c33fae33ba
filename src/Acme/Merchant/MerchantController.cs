using Acme.Analytics;
using Acme.Market;
using Acme.Utils;
using System;

namespace Acme.Merchant
{
    /// <summary>
    /// Buys purchases against the inventory. It also remembers the last purchase made.
    /// </summary>
    public class MerchantController
    {
        private readonly MerchantInventory _inventory;
        private readonly Purchases _purchases;

        public Purchase LastPurchase { get; private set; }

        /// <summary>
        /// Gives false here.
        /// </summary>
        public bool Buy(Purchase purchase, Action<Purchase> handler = null)
        {
            return default;
        }

        public bool Buy(string uid, Action<Purchase> handler = null)
        {
            return default;
        }

        public int Count(string uid)
        {
            return default;
        }

        public Purchase Find(string uid) => default;

        /// <summary>
        /// Counts by product, as opposed to the overload above that counts by uid string.
        /// </summary>
        public int Count(Product uid)
        {
            return default;
        }

        public bool IsAffordable(Purchase purchase)
        {
            return default;
        }
    }
}
