/*
 * Carries out in-game purchases against MerchantInventory. A Purchase's price is taken and its
 * products are given in one step, and the last successful purchase is kept in LastPurchase. The
 * uid overloads resolve through the Purchases asset or through the inventory's product lookup.
 */
using Acme.Analytics;
using Acme.Market;
using Acme.Utils;
using System;
using System.Linq;

namespace Acme.Merchant
{
    public class MerchantController
    {
        private readonly MerchantInventory _inventory;
        private readonly Purchases _purchases;

        public MerchantController(MerchantInventory inventory, Purchases purchases)
        {
            _inventory = inventory;
            _purchases = purchases;
        }

        public Purchase LastPurchase { get; private set; }

        /// <summary>
        /// Takes the price and gives the products. Returns false, changing nothing, when the
        /// price is not affordable.
        /// </summary>
        public bool Buy(Purchase purchase, Action<Purchase> handler = null)
        {
            if (!_inventory.Take(purchase.Price.Currency)) return false;
            _inventory.Give(purchase.Products);
            LastPurchase = purchase;
            handler?.Invoke(purchase);
            return true;
        }

        /// <summary>
        /// Expects the uid to name an entry in Purchases, because Find passes on whatever
        /// Purchases.Get returns.
        /// </summary>
        public bool Buy(string uid, Action<Purchase> handler = null)
        {
            return Buy(Find(uid), handler);
        }

        public int Count(string uid)
        {
            return Count(_inventory.Find(uid));
        }

        public Purchase Find(string uid) => _purchases.Get(uid);

        public int Count(Product product)
        {
            return _inventory.Count(product);
        }

        /// <summary>
        /// Checks each currency entry on its own, while Take sums the entries for the same product.
        /// With 100 coins and a price of two 60-coin entries, this returns true but Buy refuses.
        /// </summary>
        public bool IsAffordable(Purchase purchase)
        {
            return purchase.Price.Currency.All(v => _inventory.Count(v.Product) >= v.Amount);
        }
    }
}
