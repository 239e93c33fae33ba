/*
 * Serializable settings with a StartCurrency amount that defaults to 100.
 */
using System;
namespace Acme.Merchant
{
    [Serializable]
    public class StoreSettings
    {
        public int StartCurrency = 100;
    }
}
