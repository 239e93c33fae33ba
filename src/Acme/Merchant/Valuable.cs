/*
 * An amount of one product, used for prices, rewards and purchase contents.
 */
using UnityEngine;

namespace Acme.Merchant
{
    [System.Serializable]
    public class Valuable
    {
        public Product Product;
        public int Amount;
    }
}
