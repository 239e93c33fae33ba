using Acme.Merchant;
using Acme.Market;
using UnityEngine;
using Zenject;
using Acme.Analytics;
using Tortabex.InApps.Providers.UnityIap;
#if UNITY_ADS
using Acme.UnityAds;
#endif

namespace Installers
{
    public class MarketZenjectInstaller : MonoInstaller
    {

        [SerializeField] private GoodsDataBase _goodsDataBase;
        [SerializeField] private SubscriptionsDataBase _subscriptionsDataBase;
        [SerializeField] private MarketUidsDataBase _marketUidsDataBase;
        [SerializeField] private ValidatorSettingsDataBase _validationSettingsDataBase;
        [SerializeField] private IAPsDataBase _iaPs;

        [SerializeField] private Purchases _purchases;
        [SerializeField] private Products _products;

        public override void InstallBindings()
        {
            Container.BindInstance(_goodsDataBase);
            Container.BindInstance(_subscriptionsDataBase);
            Container.BindInstance(_purchases);
            Container.BindInstance(_products);
            Container.BindInstance(_marketUidsDataBase);

            Container.BindInstance(_validationSettingsDataBase);
            Container.BindInstance(_iaPs);

            Container.BindInterfacesAndSelfTo<DynamicPurchases>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<DynamicProducts>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<MerchantInventory>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<MerchantController>().AsSingle().NonLazy();

            Container.BindInterfacesTo<ValidationProvider>().AsSingle().NonLazy();

            Container.BindInterfacesAndSelfTo<UnityInappProvider>().AsSingle().NonLazy();

            Container.BindInterfacesAndSelfTo<MarketController>().AsSingle().NonLazy();
               
        }
    }
}
