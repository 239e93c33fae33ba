using Acme.Merchant;
using System;
using System.Linq;
using UnityEngine;
using Debug = Acme.Utils.Debug;

namespace Acme.Market
{
    [Serializable]
    public class MarketUid : IUnique
    {
        [SerializeField] private string _uid;
        [SerializeField] private PlatformUid[] _market;
        [SerializeField] private float _price;

        public MarketUid(string uid, PlatformUid[] market, float price)
        {
            _uid = uid;
            _market = market;
            _price = price;
        }

        public string Uid => _uid;
        public float Price => _price;

        public PlatformUid[] Market => _market;


        public string PlatformUid
        {
            get
            {
                var platform = MarketPlatform.None;
#if UNITY_EDITOR
                platform = MarketPlatform.Android;
#elif UNITY_ANDROID
                    platform = MarketPlatform.Android;
#elif UNITY_IOS
                    platform = MarketPlatform.Apple;
#endif
                return _market.FirstOrDefault(x => x.Platform.Equals(platform))?.Uid;
            }
        }
    }
}
