/*
 * Places a store-pickup order through the basket service for a signed-in customer. It then opens
 * the store transaction list and checks that this single order shows as a sale. Selecting the row
 * opens the detail screen, which must list the ordered product number.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// In-store transactions, through the screens as App registers them, against the
    /// backend stand-in.
    /// </summary>
    [Collection("Backend")]
    public class StoreTransactionTests
    {
        [Fact]
        public async Task An_order_picked_up_in_store_is_listed_and_its_detail_lists_its_products()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("instore");
            var baskets = app.Resolve<IBasketService>();
            // Two units of product 1001 are added for pickup at store S101, and the returned
            // basket is the one the order is placed from.
            var basket = await baskets.AddStorePickupItemToBasketAsync(new ProductItem { ProductId = "1001", Quantity = 2 }, "S101");
            await baskets.PlaceOrderAsync(basket);

            var list = await app.ShowAsync<StoreTransactionListViewModel>();
            await CoreApp.WaitUntilAsync(() => list.ListItems?.Count > 0);
            // Assert.Single requires the list to hold only this order, and IsType both checks the
            // row kind and casts it.
            var row = Assert.IsType<StoreTransactionCellViewModel>(Assert.Single(list.ListItems));
            Assert.Equal("Sale", row.Title);

            await row.OnCellSelected();
            var detail = await app.TopAsync<StoreTransactionDetailViewModel>();
            await CoreApp.WaitUntilAsync(() => detail.ListItems?.OfType<TransactionProductListCell>().Any() == true);
            // The quantity of 2 still yields a single SKU entry, so the products are listed once
            // per product, not once per unit.
            Assert.Equal(new[] { "1001" }, detail.ListItems.OfType<TransactionProductListCell>().Single().ProductSkus);
        }
    }
}
