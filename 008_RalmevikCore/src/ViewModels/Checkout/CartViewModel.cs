/*
 * Shows the shopping cart as a list of product cells and lets the user change quantities, switch
 * items between shipping and store pickup, remove items, and start or resume checkout.
 * ReloadDataAsync is the central step: it fetches the basket into the shared checkout state unless
 * a copy is already cached there, then rebuilds the subtitle, subtotal and cells. Each edit clears
 * or replaces that cached basket and reloads. The flag that skips the reload on view appearance
 * keeps the quantity and store pickers from causing a second reload. DoCheckOut routes to the next
 * checkout screen, or closes back to order summary with a changed-basket result.
 */
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using DevicePlatform = Xamarin.Essentials.DevicePlatform;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CartViewModel : BaseListViewModel, IMvxViewModel<CheckoutStep, bool>, ICheckoutViewModel
    {
        /// <summary>
        /// Created on first access. The can-execute check reads CanCheckOut, so
        /// RaiseCanExecuteChanged must follow every change to that property.
        /// </summary>
        private IMvxAsyncCommand _checkoutCommand;
        public IMvxAsyncCommand CheckoutCommand =>
          _checkoutCommand ?? (_checkoutCommand = new MvxAsyncCommand(DoCheckOut, () => CanCheckOut));

        private IMvxAsyncCommand _startShoppingCommand;
        public IMvxAsyncCommand StartShoppingCommand =>
          _startShoppingCommand ?? (_startShoppingCommand = new MvxAsyncCommand(DoStartShopping));

        private string _subtotalTitle;
        public string SubtotalTitle
        {
            get => _subtotalTitle;
            set => SetProperty(ref _subtotalTitle, value);
        }

        private string _checkoutButtonTitle;
        public string CheckoutButtonTitle
        {
            get => _checkoutButtonTitle;
            set => SetProperty(ref _checkoutButtonTitle, value);
        }

        /// <summary>
        /// A plain property with no change notification. Only the CheckoutCommand refresh makes a
        /// new value take effect.
        /// </summary>
        public bool CanCheckOut { get; set; }

        private string _subtotal;
        public string Subtotal
        {
            get => _subtotal;
            set => SetProperty(ref _subtotal, value);
        }

        private bool _anchorViewVisible;
        public bool AnchorViewVisible
        {
            get => _anchorViewVisible;
            set => SetProperty(ref _anchorViewVisible, value);
        }

        /// <summary>
        /// Shared checkout state. The cached Basket in it is null whenever the next reload should
        /// fetch the basket from the service.
        /// </summary>
        private readonly IModelState<CheckoutState> _checkoutState;
        /// <summary>
        /// The step passed in through Prepare. OrderSummary means the cart was opened to edit an
        /// order that is already being summarized.
        /// </summary>
        private CheckoutStep _parameter;
        /// <summary>
        /// The basket as it stood at Initialize, compared by BasketChanged when closing back to
        /// order summary.
        /// </summary>
        private Basket _initialBasket;
        /// <summary>
        /// Set while the store or quantity picker is open, so that coming back to this view does not start a
        /// second reload alongside the one the picker flow runs.
        /// </summary>
        private bool _skipViewAppearingReload;

        /// <summary>
        /// These explicit members expose the base class's services through ICheckoutViewModel.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        public CartViewModel(IAggregatedServices services, IModelState<CheckoutState> checkoutState) : base(services)
        {
            ViewTitle = Strings.Cart;
            CheckoutButtonTitle = Strings.Checkout;

            _checkoutState = checkoutState;

            // A guest with a basket already in state gets a fresh state that keeps only the
            // selected payment. Every other case starts from an empty state.
            if (_checkoutState.State?.Basket != null && SessionProvider.IsGuestLoggedIn)
            {
                var selectedPayment = _checkoutState.State.SelectedPayment;
                _checkoutState.State = new CheckoutState();
                _checkoutState.State.SelectedPayment = selectedPayment;
                return;
            }

            _checkoutState.State = new CheckoutState();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Read after the constructor has replaced the state, so this holds whatever Basket the
            // state carries at initialization.
            _initialBasket = _checkoutState.State.Basket;
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            // Clears the cache so the reload below reads the current basket from the service, not
            // a stale copy.
            _checkoutState.State.Basket = null;

            if (!_skipViewAppearingReload)
            {
                await ReloadDataAsync();
            }
        }

        public override async Task OnApplicationForegrounded()
        {
            await base.OnApplicationForegrounded();
            // Only iOS refreshes on return to the foreground, again by clearing the cache first.
            if (DeviceInfoHelper.Platform == DevicePlatform.iOS)
            {
                _checkoutState.State.Basket = null;
                await ReloadDataAsync();
            }
        }

        protected override Task ReloadDataAsync()
        {
            return GetFromApi(async () =>
            {
                // A cached basket is reused as is. Only a null cache triggers a fetch.
                _checkoutState.State.Basket = _checkoutState.State.Basket ?? await BasketService.GetCurrentBasketAsync();

                // A basket that is null, has null items or has no items is shown as empty.
                // Checkout is disabled, the bottom anchor is hidden and a single empty-state cell
                // offers start shopping.
                if (!(_checkoutState.State.Basket?.ProductItems?.Any() ?? false))
                {
                    CanCheckOut = false;
                    CheckoutCommand.RaiseCanExecuteChanged();
                    SubtotalTitle = Strings.CartSubtotal + " (0 " + Strings.CartItems + ")";
                    Subtotal = Strings.ZeroSubtotal;
                    AnchorViewVisible = false;
                    ListItems = new ObservableCollection<BaseCellViewModel>(new List<BaseCellViewModel>
                    {
                        new EmptyStateCellViewModel(Strings.EmptyCartTitle, Strings.EmptyCartMessage, Strings.Start_Shopping, "img_emptypool", StartShoppingCommand)
                    });
                    return;
                }

                var products = await ShopService.GetProductsAsync(_checkoutState.State.Basket);

                // Any Affirm payment method already on the basket is removed, and the returned
                // basket replaces the cached one.
                var affirmPaymentMethod = _checkoutState.State.Basket.GetAffirmPaymentMethod();
                if (affirmPaymentMethod != null)
                    _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, affirmPaymentMethod.PaymentInstrumentId);

                // If out-of-stock items were handled, the user is alerted and the whole reload
                // runs again. The recursion continues until a pass reports nothing to handle.
                if (await this.HandleItemsOutOfStockForBasketState(_checkoutState))
                {
                    await UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.OutOfStockAlertTitle,
                        Message = Strings.OutOfStockAlertMessage
                    });

                    await ReloadDataAsync();
                    return;
                }

                var basketItems = new List<BaseCellViewModel>();
                var productItems = new List<CartProductCellViewModel>();
                // Cells are grouped by walking shipments in order and taking each shipment's
                // items. An item whose ShipmentId matches no shipment gets no cell.
                foreach (var shipment in _checkoutState.State.Basket.Shipments)
                {
                    var items = _checkoutState.State.Basket.ProductItems.Where(x => x.ShipmentId == shipment.ShipmentId);
                    foreach (var productItem in items)
                    {
                        // Pickup and ship-to-store items fetch per-item details using their
                        // ShipToLocationId. Other items use the batch product list fetched above,
                        // matched by product id.
                        if (productItem.DeliveryMethod == DeliveryMethod.PickUpAtStore || productItem.DeliveryMethod == DeliveryMethod.ShipToStore)
                        {
                            var product = await ShopService.GetProductDetailsByIdAsync(productItem.ProductId, productItem.ShipToLocationId);
                            productItems.Add(new CartProductCellViewModel(
                                productItem,
                                product,
                                UpdateQuantityAsync,
                                RemoveItemFromBasketAsync,
                                UpdateShippingOptionAsync,
                                UpdateStorePickupAsync,
                                ShowProductDetail));
                        }
                        else
                        {
                            var product = products.First(x => x.Id == productItem.ProductId);
                            productItems.Add(new CartProductCellViewModel(
                                productItem,
                                product,
                                UpdateQuantityAsync,
                                RemoveItemFromBasketAsync,
                                UpdateShippingOptionAsync,
                                UpdateStorePickupAsync,
                                ShowProductDetail));
                        }

                    }
                }

                basketItems.AddRange(productItems);

                // Quantities are decimals summed across all items. For example, items of 1 and 2
                // give 3 and the plural CartItems label. The 0.## format drops trailing zeros, so
                // 3 prints as 3 and 2.5 as 2.5.
                var basketQuantity = _checkoutState.State.Basket.ProductItems.Sum(x => x.Quantity);
                SubtotalTitle = string.Format("{0} ({1:0.##} {2})", Strings.CartSubtotal, basketQuantity, basketQuantity == 1 ? Strings.CartItem : Strings.CartItems);
                // A zero subtotal uses the dedicated zero string. Otherwise the F format applies
                // the culture's default decimal digits, so 12.5 becomes $12.50 under en-US.
                Subtotal = _checkoutState.State.Basket.ProductSubTotal == 0 ? Strings.ZeroSubtotal : "$" + _checkoutState.State.Basket.ProductSubTotal.ToString("F");
                CanCheckOut = true;
                AnchorViewVisible = true;
                CheckoutCommand.RaiseCanExecuteChanged();
                // The collection is replaced as a whole, so bindings see one change.
                ListItems = new ObservableCollection<BaseCellViewModel>(basketItems);
            }, true, onUnauthorized: HandleUnauthorized);
        }

        private Task ShowProductDetail(string productId)
        {
            return NavigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = productId, ShowCartButton = false });
        }

        /// <summary>
        /// Ignored while a load is running or before any basket is cached. The basket id is needed
        /// for the remove call.
        /// </summary>
        private Task RemoveItemFromBasketAsync(string itemId)
        {
            if (IsBusy || _checkoutState.State.Basket == null)
                return Task.CompletedTask;

            return GetFromApi(async () =>
            {
                // The service returns the updated basket, which becomes the cache, so the reload
                // below does not fetch again.
                _checkoutState.State.Basket = await BasketService.RemoveItemFromBasketAsync(_checkoutState.State.Basket.BasketId, itemId);
                TrackEvent("Click", AnalyticsHelper.RemoveFromCart);
                await ReloadDataAsync();
            }, true, onUnauthorized: HandleUnauthorized);
        }

        private async Task UpdateShippingOptionAsync(CartProductCellViewModel item)
        {
            // There are three cases. Switching to ship-to-address updates the item and refetches.
            // An item with no availability info opens the store picker. Otherwise the item is
            // moved to the store in its availability.
            if (item.ShipToAddress)
            {
                await GetFromApi(async () =>
                {
                    await BasketService.UpdateItemInBasketAsync(_checkoutState.State.Basket.BasketId, item.ProductItem, DeliveryMethod.ShipToAddress);
                    _checkoutState.State.Basket.ProductItems.First(x => x.ProductId == item.ProductItem.ProductId);
                    // Cleared so the reload fetches the basket as the update left it.
                    _checkoutState.State.Basket = null;
                    await ReloadDataAsync();
                });
            }
            else if (item.Product.Availability == null)
            {
                await UpdateStorePickupAsync(item);
            }
            else
            {
                await SetItemForStorePickup(item, item.Product.Availability.Store.Id, _checkoutState.State.Basket.BasketId);
            }
        }

        /// <summary>
        /// basketId is passed in because callers may capture it before the cached basket gets
        /// cleared by a navigation.
        /// </summary>
        private async Task SetItemForStorePickup(CartProductCellViewModel item, string storeId, string basketId)
        {
            await GetFromApi(async () =>
            {
                await BasketService.UpdateItemInBasketAsync(basketId, item.ProductItem, DeliveryMethod.PickUpAtStore, storeId);
                _checkoutState.State.Basket = null;
                await ReloadDataAsync();
            }, true, onUnauthorized: HandleUnauthorized);
        }

        private async Task UpdateStorePickupAsync(CartProductCellViewModel item)
        {
            // Set before navigating, so the ViewAppearing raised when the picker closes does not
            // reload.
            _skipViewAppearingReload = true;

            // Captured before navigating, because ViewAppearing clears the cached basket when the
            // picker closes.
            var basketId = _checkoutState.State.Basket.BasketId;
            var selectedStore = await NavigationService.Navigate<PickupLocatorViewModel, ItemPickupParameter, SelectedStoreAvailability>(new ItemPickupParameter
            {
                SelectedStore = null,
                Item = item.Product
            });

            // A null result means no store was picked. The flag is reset and the cart is
            // refetched, because ViewAppearing skipped its reload.
            if (selectedStore == null)
            {
                _skipViewAppearingReload = false;
                _checkoutState.State.Basket = null;
                await ReloadDataAsync();
                return;
            }

            // The flag stays set through this update's own reload and is cleared only afterwards.
            await SetItemForStorePickup(item, selectedStore.Store.Id, basketId);

            _skipViewAppearingReload = false;
        }

        private async Task UpdateQuantityAsync(CartProductCellViewModel item)
        {
            // The picker allows up to 10, or the available-to-sell count when inventory reports
            // less. For example, Ats 4 gives a maximum of 4. Ats 0 returns before any picker
            // opens, and the flag is still unset at that point.
            var maxQuantity = 10;
            if (item.Product.Inventory != null && item.Product.Inventory.Ats < 10)
            {
                if (item.Product.Inventory.Ats == 0)
                    return;

                maxQuantity = (int)item.Product.Inventory.Ats;
            }

            _skipViewAppearingReload = true;

            // Captured before the picker opens, because ViewAppearing clears the cached basket
            // when it closes.
            var basketId = _checkoutState.State.Basket.BasketId;
            var quantity = await NavigationService.Navigate<QuantityViewModel, Tuple<decimal, int>, decimal>(new Tuple<decimal, int>(item.ProductItem.Quantity, maxQuantity));
            // A result of 0 is handled like a cancelled picker: the flag is reset and the cart is
            // refetched.
            if (quantity == 0)
            {
                _skipViewAppearingReload = false;
                _checkoutState.State.Basket = null;
                await ReloadDataAsync();
                return;
            }

            // The new quantity is written onto the item before the update call, which sends this
            // item. The null argument passes no delivery method.
            item.ProductItem.Quantity = quantity;

            await GetFromApi(async () =>
            {
                _checkoutState.State.Basket = await BasketService.UpdateItemInBasketAsync(basketId, item.ProductItem, null);
                await ReloadDataAsync();
            }, true, onUnauthorized: HandleUnauthorized);

            _skipViewAppearingReload = false;
        }

        private async Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            // Client-level (guest) auth failures return false and are left to the default handling.
            if (arg.AuthType == AuthTypeEnum.Guest)
                return false;

            // Clears the busy state so the alert and any recovery can proceed. A true result
            // reports the failure as handled.
            IsBusy = false;
            await UserDialogs.AlertAsync(Strings.Oops_Client, Strings.Something_Went_Wrong);

            // With no basket to restore, the modal cart is closed.
            if (_checkoutState.State.Basket == null)
            {
                await NavigationService.ChangePresentation(new CloseModalPresentationHint());
                return true;
            }

            try
            {
                // Logs in as a guest and creates a new basket from the cached one, then reloads.
                // Any failure is logged and reported as not handled.
                await AuthenticationService.LoginGuestAsync();

                _checkoutState.State.Basket = await BasketService.CreateBasketAsync(_checkoutState.State.Basket);
                await ReloadDataAsync();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Runs the same Affirm removal and out-of-stock handling as the reload, right before
        /// checkout. It returns false, after an alert and a reload, when out-of-stock items were
        /// handled. The result of the payment removal call is not stored here.
        /// </summary>
        private async Task<bool> CanContinueCheckout()
        {
            var outOfStockItemsWereRemoved = false;
            await GetFromApi(async () =>
            {
                var affirmPaymentMethod = _checkoutState.State.Basket.GetAffirmPaymentMethod();
                if (affirmPaymentMethod != null)
                    await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, affirmPaymentMethod.PaymentInstrumentId);

                outOfStockItemsWereRemoved = await this.HandleItemsOutOfStockForBasketState(_checkoutState);
            });

            if (outOfStockItemsWereRemoved)
            {
                await UserDialogs.AlertAsync(new AlertConfig
                {
                    Title = Strings.OutOfStockAlertTitle,
                    Message = Strings.OutOfStockAlertMessage
                });

                await ReloadDataAsync();

                return false;
            }

            return true;
        }

        private async Task DoCheckOut()
        {
            if (!await CanContinueCheckout())
                return;

            // When opened from order summary, the cart closes with a result telling the caller
            // whether the basket changed.
            if (_parameter == CheckoutStep.OrderSummary)
            {
                await NavigationService.Close((IMvxViewModelResult<bool>)this, BasketChanged());
                return;
            }

            //User has gone through the checkout process and returned here.
            if (_checkoutState.State.Basket.IsCompleteBasket())
            {
                await NavigationService.Navigate<OrderSummaryViewModel>();
                return;
            }

            // The checks are ordered: a complete basket goes straight to the summary, a user who
            // is not logged in goes to login, and a basket that is not ship-only goes to the store
            // pickup step. Only ship-only baskets reach the address steps.
            if (!SessionProvider.IsUserLoggedIn)
            {
                await NavigationService.Navigate<CheckoutLoginViewModel>();
                return;
            }

            // Any basket with pickup items, including mixed ones, goes to the store pickup step
            // first.
            if (!_checkoutState.State.Basket.HasShipItemsOnly())
            {
                await NavigationService.Navigate<StorePickupViewModel, CheckoutStep>(CheckoutStep.Login);
                return;
            }

            // The lookup runs once and is cached in the checkout state. If the fetch fails the
            // value stays null, and checkout stops here.
            if (_checkoutState.State.UserHasAddresses == null)
                await GetFromApi(async () => _checkoutState.State.UserHasAddresses = await this.CustomerHasStoredAddressesAsync());

            if (_checkoutState.State.UserHasAddresses == null)
                return;

            // Users with saved addresses pick one from the list. Others go straight to the
            // add-address form. Both screens record the cart as the previous step.
            if (_checkoutState.State.UserHasAddresses.Value)
            {
                await NavigationService.Navigate<CheckoutAddressListViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter
                {
                    CheckoutStep = CheckoutStep.ShippingAddress,
                    PreviousCheckoutStep = CheckoutStep.Cart
                });
            }
            else
            {
                await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter
                {
                    CheckoutStep = CheckoutStep.ShippingAddress,
                    PreviousCheckoutStep = CheckoutStep.Cart
                });
            }
        }

        private bool BasketChanged()
        {
            // Having no basket at start but one now counts as a change.
            if (_initialBasket == null && _checkoutState.State.Basket != null)
                return true;

            // Check if quanity changed
            if ((_initialBasket?.ProductItems?.Sum(x => x?.Quantity ?? 0) ?? 0) != (_checkoutState.State.Basket?.ProductItems?.Sum(x => x?.Quantity ?? 0) ?? 0))
                return true;

            // From here the result depends only on the initial basket's composition.
            if (_initialBasket?.HasShipAndStorePickupItems() == true)
                return true;

            if (_initialBasket?.HasShipItemsOnly() == true)
                return true;

            if (_initialBasket?.HasStorePickupItemsOnly() == true)
                return true;

            return false;
        }

        private async Task DoStartShopping()
        {
            // Closes the cart modal first, then opens the shop tab.
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            await NavigationService.Navigate<ShopTabViewModel>();
        }

        public void Prepare(CheckoutStep parameter)
        {
            _parameter = parameter;
            // Called before Initialize. From order summary the button reads as an order update
            // instead of checkout.
            CheckoutButtonTitle = parameter == CheckoutStep.OrderSummary ? Strings.UpdateOrder : Strings.Checkout;
        }

        /// <summary>
        /// MvvmCross uses this to deliver this view model's bool result to the screen awaiting it.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is finishing and no result has been delivered, the source is cancelled
            // so the caller awaiting the result is not left waiting.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }
    }
}
