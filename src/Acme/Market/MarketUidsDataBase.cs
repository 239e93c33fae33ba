/*
 * An asset of MarketUid entries.
 */
using System;
using UnityEngine;

namespace Acme.Market
{
    [CreateAssetMenu(menuName = "Acme/Market/Market Uids Data Base", fileName = "MarketUidsDataBase")]
    public class MarketUidsDataBase : Merchant.MerchantArray<MarketUid>
    {
        /// <summary>
        /// Finds the entry whose id for the current platform equals the store's product id, and
        /// returns null when none matches.
        /// </summary>
        public MarketUid ByProduct(string productUid)
        {
            return Array.Find(_list, x => x.PlatformUid.Equals(productUid));
        }
    }
}
