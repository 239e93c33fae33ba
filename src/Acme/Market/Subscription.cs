/*
 * A subscription entry with a uid and a price. UnityInappProvider registers a MarketUid as a
 * Subscription product when its uid is found here and not among the goods.
 */
using Acme.Merchant;
using System;
using UnityEngine;

namespace Acme.Market
{
    [Serializable]
    public class Subscription : IUnique
    {
        [SerializeField] private string _uid;
        [SerializeField] private float _price;

        public Subscription(string uid, float price)
        {
            _uid = uid;
            _price = price;
        }

        public string Uid => _uid;
        public float Price => _price;
    }
}
