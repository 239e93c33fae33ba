/*
 * Resolves products from the Products asset first and falls back to products created at run time,
 * so code can use uids that the asset does not list. Add, Contains and Remove touch only the
 * run-time list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Acme.Merchant
{
    public class DynamicProducts : IGet<Product>
    {
        private readonly Products _products;
        readonly List<Product> _dynamic = new List<Product>();

        public DynamicProducts(Products products)
        {
            _products = products;
        }

        public Product Get(string uid)
        {
            return _products.Get(uid) ?? _dynamic.Find(x => x.Uid == uid);
        }

        public bool Contains(string uid)
        {
            return _dynamic.Any(x => x.Uid == uid);
        }

        /// <summary>
        /// Reuses an existing run-time product, so calling Add("x") twice leaves one entry and
        /// returns the same object both times.
        /// </summary>
        public Product Add(string uid)
        {
            var product = _dynamic.Find(x => x.Uid == uid);

            if (product == null)
            {
                product = new Product(uid);
                _dynamic.Add(product);
            }

            return product;
        }

        /// <summary>
        /// Returns how many were removed: 1 after one Add, and 0 for a uid that only the asset
        /// holds.
        /// </summary>
        public int Remove(string uid)
        {
            return _dynamic.RemoveAll(x => x.Uid == uid);
        }
    }
}
