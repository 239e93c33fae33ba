/*
 * Drives the market controller against the stub store: unpaid and paid purchases, a subscription,
 * a restore needing the validation server, and prices from store metadata. xUnit makes a new
 * instance per test, so each test gets its own scene through _scene, and rewards are read through
 * the merchant's counts.
 */
using Acme.Market;
using Acme.Merchant;
using Example;
using Servers;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class MarketTests
    {
        private readonly Scene _scene = Scenes.Start();
        private MarketController Market => _scene.Container.Resolve<MarketController>();
        private int Count(string uid) => _scene.Container.Resolve<MerchantController>().Count(uid);

        [Fact]
        public void UnpaidPurchaseFailsAndGivesNothing()
        {
            Response? response = null;
            // Buy takes the goods id, while Pay uses the store's prefixed id; unpaid, the stub
            // declines.
            Market.Buy("gold_pack", (goods, r) => response = r);

            Assert.Equal(Response.Fail, response);
            Assert.Equal(0, Count("gold"));
        }

        [Fact]
        public void PaidPurchaseGivesTheRewardAndIsUsedUp()
        {
            StandInStore.Pay("com.acme.game.gold_pack");
            Response? first = null, second = null;

            Market.Buy("gold_pack", (goods, r) => first = r);
            // The second Buy fails because the stub unmarks a paid product once it is confirmed as
            // a consumable; one pack gives 100 gold.
            Market.Buy("gold_pack", (goods, r) => second = r);

            Assert.Equal(Response.Success, first);
            Assert.Equal(Response.Fail, second);
            Assert.Equal(100, Count("gold"));
        }

        [Fact]
        public void PaidSubscriptionIsEnabled()
        {
            Assert.False(Market.IsSubscriptionEnabled("vip"));
            StandInStore.Pay("com.acme.game.vip");
            Response? response = null;

            Market.Subscribe("vip", (sub, r) => response = r);

            Assert.Equal(Response.Success, response);
            Assert.True(Market.IsSubscriptionEnabled("vip"));
            Assert.NotNull(Market.GetSubscriptionData("vip"));
        }

        [Fact]
        public void RestoredPurchaseIsGivenOnlyOnceValidated()
        {
            StandInStore.Pay("com.acme.game.no_ads");
            // Each Restore replays every paid non-consumable; without the validation server the
            // first gives nothing, and the second, with the server up, gives one no_ads.
            Market.Restore();
            Assert.Equal(0, Count("no_ads"));

            using (ValidationServer.Start(_scene.Container.Resolve<ValidatorSettingsDataBase>().Url)) Market.Restore();

            Assert.Equal(1, Count("no_ads"));
        }

        [Fact]
        public void PricesComeFromTheStoreMetadata()
        {
            // Without a price, vip's product has no metadata, so it cannot be bought, while the
            // other priced products keep initialization successful.
            var container = Scenes.Start(beforeStart: scene => StandInStore.Prices.Remove("com.acme.game.vip")).Container;
            var market = container.Resolve<MarketController>();
            var goods = container.Resolve<GoodsDataBase>().Get("gold_pack");
            var vip = container.Resolve<SubscriptionsDataBase>().Get("vip");
            bool? up = null;
            market.ListenInitialize(success => up = success);

            Assert.True(up);
            Assert.Equal("$0.99", market.Price(goods));
            Assert.Equal("USD", market.CurrencyCode(goods));
            Assert.Equal("$", market.LocalizedCurrency(goods));
            Assert.Equal(0.99m, market.PriceDecimal(goods));
            Assert.True(market.CanBuy(goods));
            Assert.False(market.CanBuy(vip));
            Assert.Equal("", market.Price(vip));
        }
    }
}
