/*
 * Looks purchases up in the Purchases asset first, then in the public Dynamic list that callers
 * fill directly. The asset entry wins when both share a uid.
 */
using System.Collections.Generic;

namespace Acme.Merchant
{
    public class DynamicPurchases : IGet<Purchase>
    {
        private readonly Purchases _purchases;

        public readonly List<Purchase> Dynamic = new List<Purchase>();

        public DynamicPurchases(Purchases purchases)
        {
            _purchases = purchases;
        }

        public Purchase Get(string uid)
        {
            return _purchases.Get(uid) ?? Dynamic.Find(x => x.Uid == uid);
        }
    }
}
