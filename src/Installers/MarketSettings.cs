/*
 * A scriptable installer that binds six catalog assets, assigned in the Inspector, as instances so
 * that Zenject can inject them by their own types.
 */
using Acme.Merchant;
using Acme.Market;
using UnityEngine;
using Zenject;
using Tortabex.InApps.Providers.UnityIap;
namespace Installers
{
    [CreateAssetMenu(fileName = "MarketSettings", menuName = "Installers/MarketSettings")]
    public class MarketSettings : ScriptableObjectInstaller
    {

        [SerializeField] private MarketUidsDataBase _uids;
        [SerializeField] private GoodsDataBase _goods;
        [SerializeField] private Products _products;
        [SerializeField] private SubscriptionsDataBase _subscribtions;
        [SerializeField] private Purchases _purchases;
        [SerializeField] private IAPsDataBase _dataBase;

        /// <summary>
        /// BindInstance binds each asset only to the field's declared type, not to interfaces such
        /// as IGet&lt;Product&gt; that Products implements.
        /// </summary>
        public override void InstallBindings()
        {
            Container.BindInstance(_uids);
            Container.BindInstance(_goods);
            Container.BindInstance(_products);
            Container.BindInstance(_subscribtions);
            Container.BindInstance(_purchases);
            Container.BindInstance(_dataBase);
        }
    }
}
