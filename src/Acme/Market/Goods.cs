/*
 * Goods is a serializable store entry with a uid, a float price, a consumable flag and the
 * Valuable rewards it grants. MerchantInventory gives Reward when the market reports the goods
 * bought. UnityInappProvider registers the entry as Consumable or NonConsumable according to the
 * flag.
 */
using UnityEngine;
using System;
using Acme.Merchant;

namespace Acme.Market
{
    [Serializable]
    public class Goods : IUnique
    {
        [SerializeField] private string _uid;
        [SerializeField] private float _price;
        [SerializeField] private Valuable[] _reward;
        /// <summary>
        /// Entries made in the Inspector start as consumable, and the constructor always overwrites
        /// the value.
        /// </summary>
        [SerializeField] private bool _consumable = true;

        public Goods(string uid, float price, bool consumable,  Valuable[] reward)
        {
            _uid = uid;
            _price = price;
            _consumable = consumable;
            _reward = reward;
        }
        public string Uid { get { return _uid; } }
        public Valuable[] Reward { get { return _reward; } }
        public float Price { get { return _price; } }
        public bool Consumable { get { return _consumable; } }
    }
}
