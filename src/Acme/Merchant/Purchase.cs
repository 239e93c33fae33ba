/*
 * An in-game offer. MerchantController.Buy takes Price.Currency from the inventory and then gives
 * every Valuable in Products.
 */
using System;
using UnityEngine;

namespace Acme.Merchant
{
    [Serializable]
    public class Purchase : IUnique
    {
        [SerializeField] private string _uid;
        public Valuable[] Products;
        public Price Price;

        /// <summary>
        /// Leaves the uid, products and price unset.
        /// </summary>
        public Purchase() { }

        public Purchase(string uid, Valuable[] products, Price price)
        {
            _uid = uid;
            Price = price;
            Products = products;
        }

        public string Uid => _uid;
    }
}
