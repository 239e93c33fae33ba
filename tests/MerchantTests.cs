/*
 * Tests the merchant inventory and controller in a started scene: buying at a price, taking
 * several entries at once, and change triggers. xUnit runs the constructor for each test, so each
 * works on a fresh scene.
 */
using System.Collections.Generic;
using Acme.Merchant;
using Xunit;

namespace Tests
{
    public class MerchantTests
    {
        private readonly MerchantInventory _inventory;
        private readonly MerchantController _merchant;

        public MerchantTests()
        {
            var scene = Scenes.Start();
            _inventory = scene.Container.Resolve<MerchantInventory>();
            _merchant = scene.Container.Resolve<MerchantController>();
        }

        private Valuable Of(string uid, int amount) => new Valuable {Product = _inventory.Find(uid), Amount = amount};

        [Fact]
        public void BuyTakesThePriceAndGivesTheProductsOnlyWhenAffordable()
        {
            _inventory.Give(_inventory.Find("gold"), 60);
            Purchase bought = null;

            // 60 gold less the 10 left puts the sword at 50, so the second Buy cannot be paid and
            // fails.
            Assert.True(_merchant.Buy("sword", p => bought = p));
            Assert.False(_merchant.Buy("sword"));

            Assert.Equal(10, _merchant.Count("gold"));
            Assert.Equal(1, _merchant.Count("sword"));
            Assert.Same(_merchant.Find("sword"), bought);
            Assert.Same(bought, _merchant.LastPurchase);
            Assert.False(_merchant.IsAffordable(bought));
        }

        [Fact]
        public void TakeOfSeveralTakesAllOrNothing()
        {
            _inventory.Give(new[] {Of("gold", 5), Of("sword", 1)});

            // Holding 5 gold and 1 sword: 2 swords fail, and two entries of 3 gold count as 6;
            // gold still at 5 shows nothing was taken.
            Assert.False(_inventory.Take(new[] {Of("gold", 3), Of("sword", 2)}));
            Assert.False(_inventory.Take(new[] {Of("gold", 3), Of("gold", 3)}));
            Assert.Equal(5, _inventory.Count(_inventory.Find("gold")));
            Assert.True(_inventory.Take(new[] {Of("gold", 5), Of("sword", 1)}));
            Assert.False(_inventory.Has(_inventory.Find("sword")));
            // Contains stays true for the sword taken to zero, unlike no_ads, which was never
            // given.
            Assert.True(_inventory.Contains(_inventory.Find("sword")));
            Assert.False(_inventory.Contains(_inventory.Find("no_ads")));
        }

        [Fact]
        public void TriggersTellTheWatchedProductUntilRemoved()
        {
            var told = new List<int>();
            void Watch(Product product, int amount) => told.Add(amount);
            _inventory.AddTrigger(_inventory.Find("gold"), Watch);

            _inventory.Give(_inventory.Find("gold"), 7);
            _inventory.Give(_inventory.Find("sword"), 1);
            _inventory.Take(_inventory.Find("gold"), 2);
            _inventory.RemoveTrigger(_inventory.Find("gold"), Watch);
            _inventory.Give(_inventory.Find("gold"), 1);

            // The trigger gets the resulting count: 7, then 7 - 2 = 5; the sword gift and the gift
            // after removal are not told.
            Assert.Equal(new[] {7, 5}, told);
        }
    }
}
