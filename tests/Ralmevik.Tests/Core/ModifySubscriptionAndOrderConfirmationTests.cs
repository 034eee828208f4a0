/*
 * Drives two checkout screens against the app's real services. The first puts a product in the
 * server basket, stores it in the shared checkout state and opens the modify-subscription dialog
 * for that line; confirming it must change both the in-memory checkout basket and the server
 * basket. The second keeps a water test on the device, opens the order confirmation for a
 * hand-built order, and then checks that the kept test was uploaded to a new pool on the server
 * and removed from the device. Both depend on a signed-in customer, since baskets, pools and water
 * tests belong to an account.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Stores;
using Ralmevik.Core.ViewModels.Cells;
using PoolProfile = Ralmevik.DTO.PoolProfile;
using Ralmevik.DTO.Constants;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// After an order: the confirmation lists the ordered lines and uploads the water test kept on
    /// the device (creating its pool), then clears it. And changing a basket line's delivery to repeating: the modify-subscription dialog sends the
    /// chosen interval (in days) to the basket, and the checkout state holds the updated basket.
    /// </summary>
    [Collection("Backend")]
    public class ModifySubscriptionAndOrderConfirmationTests
    {
        [Fact]
        public async Task Modify_subscription_sends_the_chosen_interval_to_the_basket()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("modify-sub");
            var baskets = app.Resolve<IBasketService>();
            // Product 1102 must exist in the server's catalog; its details are needed both for the
            // basket line and for the dialog.
            var product = await app.Resolve<IShopService>().GetProductDetailsByIdAsync("1102");
            var basket = await baskets.AddItemToBasketAsync(ProductItem.FromProduct(product, 1));
            var checkout = app.Resolve<IModelState<CheckoutState>>();
            // The dialog works on the checkout state, not on the service, so the basket must be
            // placed there first.
            checkout.State = new CheckoutState { Basket = basket };
            var line = basket.ProductItems.Single();
            // A line without a schedule has nothing for the dialog to modify; this one starts in
            // three days.
            line.SubscriptionDeliverySchedule = new SubscriptionDeliverySchedule { DeliveryStartDate = DateTime.Now.AddDays(3), CurrentDate = DateTime.Now };

            // The dialog takes the basket line together with its product.
            var dialog = await app.ShowAsync<ModifySubscriptionViewModel, Tuple<ProductItem, Product>>(Tuple.Create(line, product));
            Assert.True(dialog.AnchorButtonCommand.CanExecute(null));
            // No interval is picked before confirming, so the assertions below check what the
            // dialog sends when left as it opened.
            await dialog.AnchorButtonCommand.ExecuteAsync();

            var schedule = checkout.State.Basket.ProductItems.Single().SubscriptionDeliverySchedule;
            Assert.NotNull(schedule);
            Assert.Equal(90, schedule.FrequencyPeriod);
            Assert.False(schedule.IsOneTime);
            // The state's ModifyBasketItem ends up null after the change is applied.
            Assert.Null(checkout.State.ModifyBasketItem);
            // Read back from the server, proving the change reached the basket service and not
            // only local state.
            Assert.Equal(90, (await baskets.GetCurrentBasketAsync()).ProductItems.Single().SubscriptionDeliverySchedule.FrequencyPeriod);
        }

        [Fact]
        public async Task Order_confirmation_lists_the_order_and_uploads_the_kept_water_test()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("confirm");
            var store = app.Resolve<WaterTestStateStore>();
            // Two readings and a new pool profile with no id; the confirmation is expected to
            // create that pool when it uploads the test.
            await store.UpsertAsync(new WaterTestState { Ph = 7.4f, FreeAvailableChlorine = 2f, PoolProfile = new PoolProfile { PoolName = "Order pool", PoolType = PoolType.PoolOnly, SizeInGallons = 15000 } });
            var order = new Order
            {
                Id = "00001234",
                BillingAddress = new OrderAddress { FullName = "Pat Swimmer", Address1 = "1 Main St", City = "Austin", StateCode = "TX", PostalCode = "78701", Phone = "5125550100" },
                PaymentInstruments = new System.Collections.Generic.List<OrderPaymentInstrument>(),
                ProductItems = new System.Collections.Generic.List<ProductItem> { new ProductItem { ProductId = "1102", Quantity = 2, BasePrice = 9.99 } }
            };

            // The tuple's first item is left null and its flag false; the order itself supplies
            // the lines.
            var confirmation = await app.ShowAsync<CheckoutOrderConfirmationViewModel, Tuple<string, Order, bool>>(Tuple.Create((string)null, order, false));

            var line = Assert.Single(confirmation.ListItems.OfType<OrderSummaryCellViewModel>());
            // One order line gives one summary cell carrying its quantity.
            Assert.Equal(2, line.Quantity);
            // The kept test is removed from the device once uploaded.
            Assert.Empty(await store.GetAllAsync());
            // The pool was made from the kept profile, found by name among the customer's pools.
            var pool = Assert.Single(await app.Resolve<IPoolProfilesService>().GetPoolProfileListAsync(), p => p.PoolName == "Order pool");
            // A window from a day before to a day after now is wide enough to catch the upload
            // just made.
            var tests = await app.Resolve<IWaterTestService>().GetWaterTestHistoryAsync(pool.Id, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            // Two records under one result id, matching the two readings that were kept.
            Assert.Single(tests.Select(t => t.ResultId).Distinct());
            Assert.Equal(2, tests.Count);
            Assert.False(confirmation.IsBusy);
        }
    }
}
