/*
 * Drives the shop screens through CoreApp against the catalogue and baskets the backend keeps:
 * category browsing, query search, paging, product detail with sizes, stock and fulfilment,
 * reviews, and the cart. Most tests sign in as a guest first; the cart test adds without signing
 * in and checks that a guest session results, and the merge test checks that a guest basket moves
 * to a customer at sign-in. Screens pushed by a command are picked up with TopAsync, and lists are
 * read only after CoreApp.WaitUntilAsync sees their cells.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Shop;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Browse categories, product list and search, product detail with add to cart,
    /// cart, against the catalogue and baskets the backend keeps.
    /// </summary>
    [Collection("Backend")]
    public class ShopTests
    {
        [Fact]
        public async Task Tapping_a_category_lists_its_products()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var shop = await app.ShowAsync<ShopTabViewModel>();
            await CoreApp.WaitUntilAsync(() => shop.ListItems?.OfType<CategoryCellViewModel>().Any() == true);
            // The category is chosen by its id, not its display name.
            var water = shop.ListItems.OfType<CategoryCellViewModel>().Single(c => c.Category.Id == "testing");
            await ((MvvmCross.Commands.IMvxAsyncCommand<BaseCellViewModel>)shop.ItemSelectedCommand).ExecuteAsync(water);

            var list = await app.TopAsync<ProductsListViewModel>();
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Any() == true);
            // The test category holds a single product.
            var product = list.ListItems.OfType<ProductCellViewModel>().Single();
            Assert.Equal("AquaBasics - Test Strips 50 ct", product.ProductName);
            Assert.Contains("11.99", product.ProductPrice);

            // A text searched from the list's search bar lists its products, and the bar shows it.
            var searchTextChanged = false;
            // Records whether SearchText raised PropertyChanged; the compound assignment keeps it
            // true once seen.
            list.PropertyChanged += (_, e) => searchTextChanged |= e.PropertyName == nameof(list.SearchText);
            // Starting to edit the search bar pushes the search screen, whose search then fills
            // this same list.
            list.OnEditingStartedCommand.Execute(null);
            var search = await app.TopAsync<ProductSearchViewModel>();
            await search.SearchButtonCommand.ExecuteAsync("Increaser");
            // The list is read once it holds the three matches, the same three the next test
            // names.
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Count() == 3);
            Assert.Equal("Increaser", list.SearchText);
            Assert.True(searchTextChanged);
        }

        [Fact]
        public async Task A_search_lists_the_matching_products_only()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            // Opens the list straight on a query search, without the search screen.
            var list = await app.ShowAsync<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch("Increaser"));
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Any() == true);

            // Names are sorted so the check does not depend on the order the backend returns them
            // in.
            var names = list.ListItems.OfType<ProductCellViewModel>().Select(p => p.ProductName).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "AquaBasics - Alkalinity Increaser 12 lb", "AquaBasics - pH Increaser 10 lb", "ClearPool - Calcium Hardness Increaser 10 lb" }, names);
            // The total row's text starts with the match count.
            Assert.StartsWith("3", list.ListItems.OfType<TotalProductsCellViewModel>().Single().TotalProducts);
        }

        [Fact]
        public void A_first_page_that_fails_to_load_shows_the_retry_row()
        {
            var app = CoreApp.Start();
            // Built through the IoC container, not shown, so OnFetchError can be called directly.
            var list = app.Ioc.IoCConstruct<ProductListWithContentViewModel>();

            // Page 1 is the first page; a fetch error there must leave the list in its error
            // state.
            list.OnFetchError(new System.Net.Http.HttpRequestException("Connection refused"), 1);

            Assert.True(list.IsArchived);
            // The error row on a failed first page is the icon button kind.
            Assert.IsType<IconButtonErrorCellViewModel>(list.ErrorCellViewModel);
        }

        [Fact]
        public async Task A_tapped_part_opens_the_product_of_its_sku()
        {
            var part = new Ralmevik.DTO.Salesforce.PartProductsDetail { Sku = "1101", PartNumber = "PN-7", IsTopFrequencyProduct = "0" };
            string opened = null;
            // The open callback records the id it is given, so the test can see which one the cell
            // passes.
            var cell = new PartsProductCellViewModel(part, id => { opened = id; return Task.CompletedTask; }, new() { part }, 1);

            await cell.ViewProductDetailCommand.ExecuteAsync();

            // The product is opened by the part's Sku, not its PartNumber.
            Assert.Equal("1101", opened);
        }

        [Fact]
        public async Task A_list_longer_than_a_page_loads_the_next_page_at_its_load_more_row()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            // The query "a" matches more products than one page holds.
            var list = await app.ShowAsync<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch("a"));
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Any() == true);
            // The first page holds 15 products and ends with the load-more row.
            Assert.Equal(15, list.ListItems.OfType<ProductCellViewModel>().Count());
            Assert.IsType<LoadMoreCellViewModel>(list.ListItems.Last());

            // What the list screens do when that row comes into view.
            await ((IPaginatedObservableCollection)list.ListItems).LoadMoreAsync();
            // 18 distinct names after the second page, so it added 3 products and repeated none of
            // the first 15.
            Assert.Equal(18, list.ListItems.OfType<ProductCellViewModel>().Select(p => p.ProductName).Distinct().Count());
            // After the last page the load-more row is removed.
            Assert.Empty(list.ListItems.OfType<LoadMoreCellViewModel>());
        }

        [Fact]
        public async Task Adding_a_product_to_the_cart_shows_it_in_the_cart_with_its_subtotal()
        {
            var app = CoreApp.Start();

            // No one is signed in yet; ShowCartButton shows the cart button on the detail screen.
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1101", ShowCartButton = true });
            var header = detail.ListItems.OfType<ProductDetailHeaderCellViewModel>().Single();
            Assert.EndsWith("pH Increaser 10 lb", header.Name);
            Assert.StartsWith("$24.99", detail.Price);
            Assert.True(detail.AddToCartEnabled);
            await detail.AddToCartCommand.ExecuteAsync();
            Assert.Equal(1, detail.CartItemCount);
            // Adding to the cart with no session makes a guest session.
            Assert.True(app.Session.IsGuestLoggedIn);

            var cart = await app.ShowAsync<CartViewModel>();
            await CoreApp.WaitUntilAsync(() => cart.ListItems?.OfType<CartProductCellViewModel>().Any() == true);
            var line = cart.ListItems.OfType<CartProductCellViewModel>().Single();
            Assert.Equal("1101", line.ProductItem.ProductId);
            Assert.StartsWith("$24.99", cart.Subtotal);
            Assert.True(cart.CanCheckOut);

            // Accepts the removal confirmation.
            app.Dialogs.Confirm = _ => true;
            await line.RemoveCommand.ExecuteAsync();
            await CoreApp.WaitUntilAsync(() => !cart.ListItems.OfType<CartProductCellViewModel>().Any());
            // With no lines left, the cart shows only its empty-state row and cannot check out.
            Assert.IsType<EmptyStateCellViewModel>(cart.ListItems.Single());
            Assert.False(cart.CanCheckOut);
            Assert.Equal(Strings.ZeroSubtotal, cart.Subtotal);

            // More than the stock (5 pumps) is refused and told once: no retry, no "Try Again".
            var pump = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "2001" });
            // The quantity command stays pending while the picker is open, so it is awaited only
            // after a quantity is chosen.
            var picking = pump.ListItems.OfType<QuantitySelectionCellViewModel>().Single().QuantitySelectionCommand.ExecuteAsync();
            var picker = await app.TopAsync<QuantityViewModel>();
            // Five is the whole stock, so the first add fits.
            picker.ItemSelectedCommand.Execute(picker.ListItems.OfType<QuantityOptionCellViewModel>().Single(o => o.Quantity == 5));
            await picking;
            await pump.AddToCartCommand.ExecuteAsync();
            // Any confirmation after this is declined, so a retry prompt could not add the item
            // again.
            app.Dialogs.Confirm = _ => false;
            // Only dialogs shown from here on are compared.
            var shown = app.Dialogs.Shown.Count;
            await pump.AddToCartCommand.ExecuteAsync();
            // A second five exceeds the stock: exactly one alert, with the server-error title and
            // the limited-quantity message.
            Assert.Equal(new[] { "Alert: " + Strings.Oops_Server + " | " + Strings.LimitedItemQty }, app.Dialogs.Shown.Skip(shown));
        }

        [Fact]
        public async Task A_size_picked_of_a_product_sets_the_price_and_the_cart_line()
        {
            var app = CoreApp.Start();

            // The master shows as its first size.
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1010" });
            // The size options load after the screen opens.
            await CoreApp.WaitUntilAsync(() => detail.ProductAttributes != null);
            // The master product shows the price of its first size.
            Assert.StartsWith("$24.99", detail.Price);
            var tenPounds = detail.ProductAttributes.Options.Single(o => o.Title == "10 lb");
            await detail.ProductAttributes.ItemSelectedCommand.ExecuteAsync(tenPounds);
            // Picking the 10 lb size changes the price once that size has loaded.
            await CoreApp.WaitUntilAsync(() => detail.Price.StartsWith("$44.99"));
            await detail.AddToCartCommand.ExecuteAsync();

            var basket = await app.Resolve<IBasketService>().GetCurrentBasketAsync();
            var line = basket.ProductItems.Single();
            // The cart line is the size's own product id, not the master's, and carries the size's
            // price.
            Assert.Equal("1012", line.ProductId);
            Assert.Equal(44.99, line.Price, 2);
        }

        [Fact]
        public async Task A_product_sold_out_online_cannot_be_added_to_the_cart()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1003" });

            // This product cannot be added online; its text gives one of the two reasons.
            Assert.False(detail.AddToCartEnabled);
            Assert.Contains(detail.AddToCartText, new[] { Strings.OutOfStock, Strings.InStoreOnly });
            // The button stays, telling why (only a pre-order product hides it).
            Assert.True(detail.ItemNotOnPreOrder);
            // The button stays visible, and its title is the reason text.
            Assert.Equal(detail.AddToCartText, detail.ButtonTitle);
            // It is sold in store only: the fulfilment row offers pickup alone.
            Assert.True(detail.ProductInventoryInfo.IsInStoreOnly);
            Assert.False(detail.ProductInventoryInfo.IsShipToHome);
        }

        [Fact]
        public async Task A_store_picked_for_pickup_shows_on_the_fulfilment_row_and_shipping_can_be_chosen_again()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1101" });
            var row = detail.ProductInventoryInfo;
            var raised = new System.Collections.Generic.List<string>();
            // PropertyChanged may be raised on another thread, so every access to the list takes
            // the lock.
            row.PropertyChanged += (_, e) => { lock (raised) raised.Add(e.PropertyName); };
            Assert.Equal(Strings.SelectAStore, row.ChangeLocationText);

            var picking = row.ChangeLocation;
            // The command is run without awaiting; the store locator it pushes is driven below.
            picking.Execute(null);
            var locator = await app.TopAsync<Ralmevik.Core.ViewModels.StoreLocator.PickupLocatorViewModel>();
            await locator.FindStoresCommand.ExecuteAsync("85013");
            await CoreApp.WaitUntilAsync(() => locator.ListItems?.OfType<Ralmevik.Core.ViewModels.StoreLocator.PickupStoreCellViewModel>().Any() == true);
            var store = locator.ListItems.OfType<Ralmevik.Core.ViewModels.StoreLocator.PickupStoreCellViewModel>().First();
            await store.RadioButtonSelected.ExecuteAsync();
            // Waits until the row raised StoreLocation, which means the picked store has been
            // applied.
            await CoreApp.WaitUntilAsync(() => { lock (raised) return raised.Contains(nameof(row.StoreLocation)); });

            // The row's own names for the store and its button follow the pick.
            lock (raised)
                Assert.Contains(nameof(row.ChangeLocationText), raised);
            Assert.Contains(store.Store.Name, row.StoreLocation);
            Assert.NotEqual(Strings.SelectAStore, row.ChangeLocationText);
            // Picking a store puts the row on pickup.
            Assert.True(row.IsPickup);

            // Toggling puts the row back on shipping, and the product can be added again.
            await row.ToggleShipCommand.ExecuteAsync();
            Assert.True(row.IsShipToHome);
            Assert.True(detail.AddToCartEnabled);
        }

        [Fact]
        public async Task Another_size_picked_after_a_pickup_store_can_be_added_as_its_row_ships()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1010" });
            await CoreApp.WaitUntilAsync(() => detail.ProductAttributes != null);

            detail.ProductInventoryInfo.ChangeLocation.Execute(null);
            var locator = await app.TopAsync<Ralmevik.Core.ViewModels.StoreLocator.PickupLocatorViewModel>();
            await locator.FindStoresCommand.ExecuteAsync("85013");
            await CoreApp.WaitUntilAsync(() => locator.ListItems?.OfType<Ralmevik.Core.ViewModels.StoreLocator.PickupStoreCellViewModel>().Any() == true);
            await locator.ListItems.OfType<Ralmevik.Core.ViewModels.StoreLocator.PickupStoreCellViewModel>().First().RadioButtonSelected.ExecuteAsync();
            // The store pick has to reach the row before the size is changed.
            await CoreApp.WaitUntilAsync(() => detail.ProductInventoryInfo.IsPickup);

            // The new size's row starts on shipping, and the button is judged for shipping too.
            await detail.ProductAttributes.ItemSelectedCommand.ExecuteAsync(detail.ProductAttributes.Options.Single(o => o.Title == "10 lb"));
            await CoreApp.WaitUntilAsync(() => detail.Price.StartsWith("$44.99"));
            // The newly picked size's row starts on shipping whatever the previous size's row was
            // set to.
            Assert.True(detail.ProductInventoryInfo.IsShipToHome);
            Assert.True(detail.AddToCartEnabled);
        }

        [Fact]
        public async Task Reviews_of_a_product_are_listed()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1001" });
            var header = detail.ListItems.OfType<ProductDetailHeaderCellViewModel>().Single();
            await detail.OpenReviewsCommand.ExecuteAsync();

            var reviews = await app.TopAsync<ReviewsListViewModel>();
            await CoreApp.WaitUntilAsync(() => reviews.ListItems?.OfType<ReviewCellViewModel>().Any() == true);
            Assert.NotEmpty(reviews.ListItems.OfType<ReviewCellViewModel>());
            // A reviewed product shows a positive average score in its header.
            Assert.True(header.AverageReviewScore > 0);

            // A product with no reviews lists its summary row, not an empty (null) row.
            var unreviewed = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1011" });
            await unreviewed.OpenReviewsCommand.ExecuteAsync();
            var none = await app.TopAsync<ReviewsListViewModel>();
            // The list is read once it holds exactly one row and that row is not null.
            await CoreApp.WaitUntilAsync(() => none.ListItems?.Count == 1 && none.ListItems[0] != null);
            // A product with no reviews lists only the summary header.
            Assert.IsType<ReviewsSummaryHeaderCellViewModel>(none.ListItems.Single());
        }

        [Fact]
        public async Task A_guest_cart_is_merged_into_the_customer_basket_at_sign_in()
        {
            var app = CoreApp.Start();
            // The signed-in customer's email is kept for the login screen below.
            var email = await app.SignedInCustomerAsync("merge");
            await app.Resolve<IAuthenticationService>().LogoutAsync();

            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "3001" });
            // Signed out, adding a product makes a guest basket.
            await detail.AddToCartCommand.ExecuteAsync();
            Assert.True(app.Session.IsGuestLoggedIn);

            // The login screen opens with the email filled in, so only the password is entered.
            var login = await app.ShowAsync<Ralmevik.Core.ViewModels.LoginViewModel, string>(email);
            login.PasswordEntry.Value = CoreApp.Password;
            await login.SubmitCommand.ExecuteAsync();
            // Signing in ends the guest session.
            Assert.False(app.Session.IsGuestLoggedIn);

            var basket = await app.Resolve<IBasketService>().GetCurrentBasketAsync();
            // The customer's basket now holds the product added as a guest.
            Assert.Equal("3001", basket.ProductItems.Single().ProductId);
        }
    }
}
