/*
 * A price expressed as Valuable amounts. MerchantInventory.Take takes all of them or none.
 */
using System;

namespace Acme.Merchant
{
    [Serializable]
    public class Price
    {
        public Valuable[] Currency;
    }
}
