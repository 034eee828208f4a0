/*
 * Walks a signed-in customer's cart: a product is added from its detail screen, then CartViewModel
 * is shown and polled until the basket has loaded. Waiting for CanCheckOut and for IsBusy to go
 * false is what marks a finished load. One test removes the only row and checks the empty state.
 * The other picks a new quantity while the cart reloads and checks the subtotal title follows it.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Shop;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The cart lists what was added, with its subtotal, a changed quantity reaches the
    /// basket, and removing the last item leaves the empty cart, which can no longer check out.
    /// </summary>
    [Collection("Backend")]
    public class CheckoutCartTests
    {
        [Fact]
        public async Task Removing_the_last_item_empties_the_cart_and_stops_checkout()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("cart");
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1102" });
            await detail.AddToCartCommand.ExecuteAsync();

            var cart = await app.ShowAsync<CartViewModel>();
            // CanCheckOut together with IsBusy false marks a loaded, non-empty basket; reading
            // rows earlier could find none.
            await CoreApp.WaitUntilAsync(() => cart.CanCheckOut && !cart.IsBusy);
            var row = cart.ListItems.OfType<CartProductCellViewModel>().Single();
            Assert.Equal("1102", row.ProductItem.ProductId);
            // The basket's decimal quantity reads as the row shows it: "1", not "1.0".
            Assert.Equal("1", row.Quantity);
            // The subtotal title carries the item count in parentheses, here 1 for the single
            // product added.
            Assert.StartsWith(Strings.CartSubtotal + " (1 ", cart.SubtotalTitle);
            Assert.True(cart.CheckoutCommand.CanExecute(null));

            await row.RemoveCommand.ExecuteAsync();
            // Removal reloads the basket asynchronously, so the test waits for the empty-state
            // cell and for the busy state to end.
            await CoreApp.WaitUntilAsync(() => cart.ListItems.OfType<EmptyStateCellViewModel>().Any() && !cart.IsBusy);

            Assert.Empty(cart.ListItems.OfType<CartProductCellViewModel>());
            Assert.False(cart.CanCheckOut);
            Assert.False(cart.CheckoutCommand.CanExecute(null));
            // An empty cart shows the fixed zero-subtotal text rather than a computed amount.
            Assert.Equal(Strings.ZeroSubtotal, cart.Subtotal);
        }

        [Fact]
        public async Task A_quantity_picked_while_the_basket_reloads_reaches_the_basket()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("quantity");
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1102" });
            await detail.AddToCartCommand.ExecuteAsync();
            var cart = await app.ShowAsync<CartViewModel>();
            await CoreApp.WaitUntilAsync(() => cart.CanCheckOut && !cart.IsBusy);

            // Closing the picker makes the cart appear again, which clears its cached basket.
            var change = cart.ListItems.OfType<CartProductCellViewModel>().Single().ChangeQuantityCommand.ExecuteAsync();
            var picker = await app.TopAsync<QuantityViewModel>();
            // Single() requires exactly one option for quantity 3 among the picker's cells.
            picker.ItemSelectedCommand.Execute(picker.ListItems.OfType<QuantityOptionCellViewModel>().Single(o => o.Quantity == 3));
            await change;
            // The reload after the picker closes is asynchronous, so the check waits for the title
            // to show 3 items.
            await CoreApp.WaitUntilAsync(() => !cart.IsBusy && cart.SubtotalTitle.Contains("(3 "));

            Assert.StartsWith(Strings.CartSubtotal + " (3 ", cart.SubtotalTitle);
            Assert.Empty(app.Dialogs.Shown);
        }
    }
}
