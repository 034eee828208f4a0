/*
 * Drives a product detail screen: Prepare stores the product id, then InitView loads the product
 * for the user's store, settles on a variant, sets the add-to-cart label and enabled state, and
 * rebuilds the whole cell list. The fields _productId, _currentProduct, _store and _currentQty are
 * shared by every command, so variant picks, quantity picks, store changes and add-to-cart all
 * read the state of the last load. Variant selection swaps _productId and reloads everything,
 * while store and delivery changes only re-fetch or recheck stock and refresh the fulfilment row.
 * Prepare must run before Initialize, or InitView just shows an error alert.
 */
namespace Ralmevik.Core.ViewModels.Shop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using Ralmevik.Core.Interfaces;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Routing.Parameters;
    using Ralmevik.Core.Routing.Presentation;
    using Ralmevik.Core.Tools;
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using Ralmevik.Core.Tools.Extensions;
    using Ralmevik.Core.Tools.Helpers;
    using Ralmevik.Core.ViewModels.Cells;
    using Ralmevik.Core.ViewModels.Dialog;
    using Ralmevik.Core.ViewModels.StoreLocator;
    using Ralmevik.DTO.Enums;
    using Ralmevik.DTO.Salesforce;
    using Ralmevik.DTO.Yotpo;
    using Ralmevik.SAL;
    using Ralmevik.SAL.Salesforce;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Xamarin.Essentials;
    using static Tools.Helpers.AnalyticsHelper;
    using Product = Ralmevik.DTO.Salesforce.Product;

    public partial class ProductDetailViewModel : BaseListViewModel<ProductDetailParameter>
    {
        private string _addToCartText;
        private string _price;
        private ButtonStyle _addToCartButtonStyle;
        private bool _addToCartEnabled;
        private IMvxAsyncCommand _addToCartCommand;
        private IMvxAsyncCommand<VariationOptionCellViewModel> _variationSelectedCommand;
        private IMvxAsyncCommand _quantitySelectCommand;
        private IMvxAsyncCommand _shippingRestritionsInfoCommand;
        private IMvxAsyncCommand _openReviewsCommand;
        private MvxInteraction<ExpandCellArgs> _expandCellAnimation = new MvxInteraction<ExpandCellArgs>();
        /// <summary>
        /// Built on the first successful add-to-cart and reused after that, so every later add
        /// shows the same dialog instance.
        /// </summary>
        private readonly Lazy<AddToCartDialogViewModel> _addToCartDialogViewModelLazy;

        /// <summary>
        /// Set by Prepare and replaced when a variant is chosen or the master product is swapped
        /// for its first variant, and each reload fetches this id.
        /// </summary>
        private string _productId;

        /// <summary>
        /// Replaced on each load and again when a new pickup store is picked, so stock checks read
        /// that store's inventory.
        /// </summary>
        private Product _currentProduct;

        /// <summary>
        /// Starts at 1 and survives reloads, because InitView hands it to each new quantity cell.
        /// </summary>
        private decimal _currentQty = 1;
        private QuantitySelectionCellViewModel _quantitySelectionCellViewModel;
        private ProductDescriptionCellViewModel _productDescriptionCellViewModel;
        /// <summary>
        /// The user's saved store, or the one picked in DoChangeMyStore; it stays null when no
        /// store id is saved.
        /// </summary>
        private Store _store;
        private bool _showPrice;
        /// <summary>
        /// Only assigned when the product is not mobile restricted, because only then is a
        /// fulfilment cell built.
        /// </summary>
        private FulfilmentOptionsCellViewModel _fulfilmentOptionsCellViewModel;

        public override bool HandleSelection => true;

        public string AddToCartText
        {
            get => _addToCartText;
            set => SetProperty(ref _addToCartText, value);
        }

        public string Price
        {
            get => _price;
            set => SetProperty(ref _price, value);
        }

        public bool ShowPrice
        {
            get => _showPrice;
            set => SetProperty(ref _showPrice, value);
        }

        public string PriceText => Strings.Price;

        public ButtonStyle AddToCartButtonStyle
        {
            get => _addToCartButtonStyle;
            set => SetProperty(ref _addToCartButtonStyle, value);
        }

        public bool AddToCartEnabled
        {
            get => _addToCartEnabled;
            set => SetProperty(ref _addToCartEnabled, value);
        }

        public IMvxAsyncCommand AddToCartCommand
        {
            // Can-execute reads AddToCartEnabled, and SetAddToCartButtonState raises
            // CanExecuteChanged so the view queries it again.
            get => _addToCartCommand ?? (_addToCartCommand = new MvxAsyncCommand(DoAddToCart, () => AddToCartEnabled));
        }

        public IMvxAsyncCommand<VariationOptionCellViewModel> VariationSelectedCommand
        {
            get
            {
                return _variationSelectedCommand ?? (_variationSelectedCommand = new MvxAsyncCommand<VariationOptionCellViewModel>(OnVariantSelected));
            }
        }

        public IMvxAsyncCommand QuantitySelectionCommand
        {
            get
            {
                return _quantitySelectCommand ?? (_quantitySelectCommand = new MvxAsyncCommand(DoQuantitySelection));
            }
        }

        public IMvxAsyncCommand ShippingRestritionsInfoCommand
        {
            get
            {
                return _shippingRestritionsInfoCommand ??
                    (_shippingRestritionsInfoCommand = new MvxAsyncCommand(ShowShippingRestrictions));
            }
        }

        public IMvxAsyncCommand OpenReviewsCommand => _openReviewsCommand ?? (_openReviewsCommand = new MvxAsyncCommand(DoOpenReviews));

        /// <summary>
        /// The view subscribes to this, and ToggleDescriptionCell raises it to animate the
        /// description row.
        /// </summary>
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation => _expandCellAnimation;

        public ProductDetailViewModel(IAggregatedServices services)
            : base(services)
        {
            _addToCartDialogViewModelLazy = new Lazy<AddToCartDialogViewModel>(CreateInfoDialogViewModel);
            // The button starts disabled with the normal label until InitView has judged stock.
            SetAddToCartButtonState(Strings.AddtoCart, false);
            ShowPrice = true;
        }

        public override Task Initialize() => InitView();

        private AddToCartDialogViewModel CreateInfoDialogViewModel()
            => new AddToCartDialogViewModel(NavigationService, AnalyticsService);

        /// <summary>
        /// Names of 23 characters or fewer come back whole, and longer ones are cut to 20
        /// characters plus "...". For example, a 30-character name becomes 23 characters, so the
        /// title is never longer than that.
        /// </summary>
        private string TruncateProductNameIfNeeded(string name)
        {
            if (name.Length < 24)
                return name;
            else
                return name.Substring(0, 20) + "...";
        }

        private Task InitView()
        {
            // With no id, nothing is fetched and only an error alert is shown.
            if (string.IsNullOrEmpty(_productId))
            {
                return UserDialogs.AlertAsync(Strings.Unknown_Error, Strings.Oops_Server, Strings.OK);
            }

            return GetFromApi(async () =>
            {
                // The store id may be empty; the product is then fetched without a store, and
                // _store is left unloaded.
                var storeId = SessionProvider.GetMyStoreId();

                _currentProduct = await ShopService.GetProductDetailsByIdAsync(_productId, storeId);

                // A master product has no variant whose id matches its own, so this is null for
                // it.
                var currentVariant = _currentProduct.Variants?.FirstOrDefault(x => x.ProductId == _currentProduct.Id);

                if (!string.IsNullOrEmpty(storeId))
                {
                    _store = await StoreLocatorService.GetStoreAsync(storeId);
                }

                // Example: the id names a master with variants A and B, so no variant matches and
                // the id becomes A's. The nested reload then builds the screen, and the return
                // stops this pass from building cells for the master.
                if (currentVariant == null
                    && _currentProduct.Variants?.Any() == true)
                {
                    _productId = _currentProduct.Variants.First().ProductId;
                    await ReloadDataAsync();
                    return;
                }

                ViewTitle = TruncateProductNameIfNeeded(_currentProduct.Name);
                // The F format gives two decimals, so 12.5 shows as "$12.50", with the current
                // culture's decimal separator.
                Price = $"${_currentProduct.Price:F}";

                // Stock is judged for shipping, the way the fulfilment cell made below starts (a
                // product sold in store only is judged again for its store further down).
                // The order of these checks sets which label wins: online-only first, then out of
                // stock, then in-store only, and only then is the button enabled. Online-only also
                // hides the price.
                if (_currentProduct?.MobileRestricted == true)
                {
                    SetAddToCartButtonState(Strings.OnlineOnly, false);
                    ShowPrice = false;
                }
                else if (_currentProduct.IsOutOfStock())
                {
                    SetAddToCartButtonState(Strings.OutOfStock, false);
                }
                else if (_currentProduct.CIsBopisOnly)
                {
                    SetAddToCartButtonState(Strings.InStoreOnly, false);
                }
                else
                {
                    SetAddToCartButtonState(Strings.AddtoCart, true);
                }

                // The review summary is optional: on failure the error is logged and the page is
                // built without ratings in the header and without the reviews cell.
                Bottomline bottomLine = null;
                try
                {
                    var yotpoResponse = await ShopService.GetProductReviewsBottomlineAsync(_currentProduct.Id);
                    bottomLine = yotpoResponse.Response.Bottomline;
                }
                catch(Exception ex) 
                {
                    Logger.Error(ex);
                }

                var cells = new List<BaseCellViewModel>
                {
                    new ProductDetailHeaderCellViewModel(_currentProduct, OpenReviewsCommand, bottomLine)
                };

                // Only the first variation attribute is offered for selection.
                var variations = _currentProduct
                    .VariationAttributes
                    ?.FirstOrDefault()
                    ?.Values;

                if (variations != null && variations.Any())
                {
                    var variationValue = _currentProduct
                        .VariationValues?
                        .FirstOrDefault()
                        .Value;

                    // The selection cell is added only when the product has a current value to
                    // mark as selected.
                    if (!string.IsNullOrWhiteSpace(variationValue))
                    {
                        cells.Add(new VariationSelectionCellViewModel(variations, variationValue, VariationSelectedCommand));
                    }
                }
                
                // Recreated on each load but seeded with the retained quantity, so a reload keeps
                // the user's choice.
                _quantitySelectionCellViewModel = new QuantitySelectionCellViewModel(
                    _currentQty.ToString(),
                    _currentProduct,
                    QuantitySelectionCommand,
                    ShippingRestritionsInfoCommand);

                cells.Add(_quantitySelectionCellViewModel);

                if (_currentProduct?.MobileRestricted == true)
                {
                    // A restricted product gets a notice cell with a link instead of fulfilment
                    // options.
                    cells.Add(new NoticeCellViewModel(Strings.AccublueHomeLink, Strings.AccublueHomeLinkText));
                }
                else
                {
                    _fulfilmentOptionsCellViewModel = new FulfilmentOptionsCellViewModel(
                        SessionProvider,
                        _currentProduct,
                        DoChangeMyStore,
                        OnDeliveryOptionChange,
                        _store?.EnableBopis == true ? _store : null);

                    cells.Add(_fulfilmentOptionsCellViewModel);

                    // For an in-store-only product this recheck replaces the earlier label. For
                    // example, "In store only" becomes an enabled "Add to cart" when the store has
                    // stock for pickup.
                    if(_fulfilmentOptionsCellViewModel.IsInStoreOnly && _store != null)
                    {
                        OnDeliveryOptionChange(_store);
                    }
                }

                _productDescriptionCellViewModel = new ProductDescriptionCellViewModel(_currentProduct, new MvxAsyncCommand(ToggleDescriptionCell));

                cells.Add(_productDescriptionCellViewModel);

                if (_currentProduct.CProductSpecifications?.Any() == true)
                {
                    cells.Add(new SpecificationsCellViewModel(_currentProduct.CProductSpecifications));
                }

                // The reviews navigation cell appears only when at least one review exists.
                if (bottomLine != null
                    && bottomLine.TotalReview > 0)
                {
                    cells.Add(new ReviewsNavigationCellViewModel(bottomLine) { ViewReviewsCommand = OpenReviewsCommand });
                }

                // The list is replaced whole, so row indexes come from this new collection.
                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(cells);
            },
            true,
            null,
            null,
            null,
            nameof(InitView));
        }

        /// <summary>
        /// Called by the fulfilment cell when the delivery option changes, and after a store
        /// change. It judges stock for the chosen mode and store, then either disables the button
        /// as out of stock or enables it. It reads the fulfilment cell without a null check, so it
        /// only runs where that cell exists.
        /// </summary>
        private void OnDeliveryOptionChange(Store store)
        {
            var mode = _fulfilmentOptionsCellViewModel.IsShipToHome
                ? DeliveryMethod.ShipToAddress
                : DeliveryMethod.PickUpAtStore;

            if (_currentProduct.IsOutOfStock(mode, store))
            {
                SetAddToCartButtonState(Strings.OutOfStock, false);
            }
            else
            {
                SetAddToCartButtonState(Strings.AddtoCart, true);
            }
        }

        /// <summary>
        /// Passed to the fulfilment cell as its change-store action, which gets back the picker's
        /// result.
        /// </summary>
        private async Task<SelectedStoreAvailability> DoChangeMyStore()
        {
            // With no fulfilment cell, the mode falls back to shipping.
            var mode = _fulfilmentOptionsCellViewModel?.IsShipToHome ?? true
                ? DeliveryMethod.ShipToAddress
                : DeliveryMethod.PickUpAtStore;

            var analyticsBundle = AnalyticsHelper.Create(AnalyticsService, ShopStoreSelectorCta);
            analyticsBundle.SetParameter("referer", this.GetHumanReadableName());
            // Records whether the product was out of stock for the current mode before any change.
            analyticsBundle.SetParameter("oos", _currentProduct.IsOutOfStock(mode));

            var parameters = new ItemPickupParameter
            {
                SelectedStore = _store,
                Item = _currentProduct
            };

            // Opens the pickup locator with the current store and product and waits for the user's
            // choice.
            var storeAvailability =
                await NavigationService
                    .Navigate<PickupLocatorViewModel, ItemPickupParameter, SelectedStoreAvailability>(parameters);

            // A null result, or one without a store, counts as no change, and the product and
            // store stay as they are.
            var storedWasChanged = storeAvailability?.Store != null;
            if(storedWasChanged)
            {
                await GetFromApi(async () =>
                {
                    // The product is fetched again for the new store so inventory checks use that
                    // store's stock.
                    _currentProduct = await ShopService.GetProductDetailsByIdAsync(_productId, ((BaseStore)storeAvailability.Store).Id);

                    _store = storeAvailability.Store;
                    OnDeliveryOptionChange(_store);
                },
                memberName: nameof(DoChangeMyStore));
            }

            // In-store-only products are rechecked even when the store did not change.
            if (_fulfilmentOptionsCellViewModel?.IsInStoreOnly == true)
            {
                OnDeliveryOptionChange(_store);
            }

            analyticsBundle.SetParameter("changed", storedWasChanged);
            // The reported store id is the store after any change.
            analyticsBundle.SetParameter("store_id", ((BaseStore)_store)?.Id);
            analyticsBundle.Send();
            // Only the fulfilment row is reloaded, found by its index in the current list.
            reloadRequest.Raise(new ReloadRowsArgs(new int[] { ListItems.IndexOf(_fulfilmentOptionsCellViewModel) }));

            return storeAvailability;
        }

        /// <summary>
        /// Every label change goes through here so the command's can-execute state stays in step
        /// with AddToCartEnabled.
        /// </summary>
        private void SetAddToCartButtonState(string text, bool enabled)
        {
            AddToCartText = text;
            AddToCartEnabled = enabled;
            _addToCartCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Finds the first variant whose variation values include the chosen value, then reloads
        /// the screen with that variant's id.
        /// </summary>
        private async Task OnVariantSelected(VariationOptionCellViewModel option)
        {
            var variant = option.VariationAttribute;

            var currentVariant = _currentProduct.Variants.First(x => x.VariationValues.Values.FirstOrDefault(y => y == variant.Value) != null);
            _productId = currentVariant.ProductId;

            await ReloadDataAsync();
        }

        /// <summary>
        /// State restrictions win over zip code restrictions. When neither applies, the task
        /// completes without an alert.
        /// </summary>
        private Task ShowShippingRestrictions()
        {
            if (_currentProduct.HasShippingStateRestrictions())
            {
                // Restricted states are joined with commas, so a list of "CA" and "NY" fills the
                // message with "CA,NY".
                var stateMessage = string.Format(
                        Strings.ShippingRestrictionsMessage,
                        string.Join(",", _currentProduct.RestrictedStates));

                var config = new AlertConfig
                {
                    Title = Strings.ShippingRestrictions,
                    Message = stateMessage
                };

                return UserDialogs.AlertAsync(config);
            }

            if (_currentProduct.HasShippingZipcodeRestrictions())
            {
                var config = new AlertConfig
                {
                    Title = Strings.ShippingRestrictions,
                    Message = Strings.ShippingRestrictionsZipCodeMessage
                };

                return UserDialogs.AlertAsync(config);
            }

            return Task.CompletedTask;
        }

        private async Task DoQuantitySelection()
        {
            // The picker allows up to 10, or fewer when stock is lower. For example, 3 available
            // gives a maximum of 3, and a fractional amount is cut down by the int cast.
            var maxQty = 10;
            if (_currentProduct.Inventory != null && _currentProduct.Inventory.Ats < 10)
            {
                // With nothing available, the picker is never opened.
                if (_currentProduct.Inventory.Ats == 0)
                {
                    return;
                }

                maxQty = (int)_currentProduct.Inventory.Ats;
            }

            var result = await NavigationService.Navigate<QuantityViewModel, Tuple<decimal, int>, decimal>(Tuple.Create(_currentQty, maxQty));
            // A result of 0 is treated as a cancel, and the previous quantity is kept.
            if (result == 0)
                return;

            _currentQty = result;

            // Only the cell's text is updated; the list is not rebuilt.
            _quantitySelectionCellViewModel.Qty = _currentQty.ToString();
        }

        /// <summary>
        /// Hands the view the cell's toggle action, its current expanded state and its row index.
        /// The returned task finishes only when the view calls the completion callback, so the
        /// command stays busy during the animation.
        /// </summary>
        private Task ToggleDescriptionCell()
        {
            var tcs = new TaskCompletionSource<bool>();

            _expandCellAnimation.Raise(new ExpandCellArgs(
                _productDescriptionCellViewModel.HandleCellToggle,
                () => { tcs.TrySetResult(true); },
                _productDescriptionCellViewModel.Expanded,
                ListItems.IndexOf(_productDescriptionCellViewModel)
            ));
            return tcs.Task;
        }

        protected override Task ReloadDataAsync()
        {
            return InitView();
        }

        public override void Prepare(ProductDetailParameter parameter)
        {
            // Runs before Initialize, which depends on this id.
            _productId = parameter.ProductId;
            ShouldShowCartButton = parameter.ShowCartButton;
        }

        public bool ShouldShowCartButton { get; private set; }

        /// <summary>
        /// A guest login is made first when there is no session. The item goes to store pickup,
        /// with the fulfilment cell's store id, unless the cell says ship to home. The handler's
        /// true or false from HandleAddToBasketErrorsAsync is negated before GetFromApi receives
        /// it.
        /// </summary>
        private Task DoAddToCart()
        {
            return GetFromApi(async () =>
            {
                Basket basket = null;
                if (!SessionProvider.HasSession)
                {
                    await AuthenticationService.LoginGuestAsync();
                }

                var fulfilmentOptions = ListItems.OfType<FulfilmentOptionsCellViewModel>().FirstOrDefault();
                if (!fulfilmentOptions.IsShipToHome)
                {
                    basket = await BasketService.AddStorePickupItemToBasketAsync(
                        ProductItem.FromProduct(_currentProduct, _currentQty),
                        fulfilmentOptions.StoreId);
                }
                else
                {
                    basket = await BasketService.AddItemToBasketAsync(
                        ProductItem.FromProduct(_currentProduct, _currentQty));
                }

                TrackAddToCartEvent();

                // The argument is in milliseconds, so the device vibrates for half a second.
                Vibration.Vibrate(0.5 * 1000);

                // The badge count sums line quantities cast to int, so lines of 2 and 1 give 3,
                // and a basket with no items gives 0.
                CartItemCount = basket.ProductItems?.Sum(x => (int)x.Quantity) ?? 0;

                await NavigationService.ChangePresentation(
                    new ShowDialogPresentationHint(_addToCartDialogViewModelLazy.Value));
            },
            memberName: nameof(DoAddToCart),
            onApiError: async e => !await HandleAddToBasketErrorsAsync(e));
        }

        /// <summary>
        /// Shows an alert for the two known basket errors and returns true for them, and false for
        /// any other exception.
        /// </summary>
        protected async Task<bool> HandleAddToBasketErrorsAsync(Exception e)
        {
            if (e is ProductItemNotAvailableException)
            {
                await UserDialogs.AlertAsync(Strings.LimitedItemQty, Strings.Oops_Server);
                return true;
            }

            if (e is BasketQuotaExceededException)
            {
                await UserDialogs.AlertAsync(Strings.ItemLimitPerTransaction, Strings.Oops_Server);
                return true;
            }

            return false;
        }

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            // Taps on the variation row are ignored, since its options use their own command.
            if (item is VariationSelectionCellViewModel)
            {
                return Task.CompletedTask;
            }

            if (item is NoticeCellViewModel)
            {
                // The notice row opens its link formatted with the https protocol string.
                return OpenUrlHelper.OpenUrlAsync(string.Format(Strings.HttpsProtocol, Strings.AccublueHomeLink));
            }

            if (item is ReviewsNavigationCellViewModel)
            {
                return DoOpenReviews();
            }

            // Any other cell gets the base class's handling.
            return base.ItemSelectedAsync(item);
        }

        private Task DoOpenReviews()
        {
            // Opens the reviews list for the current _productId, which is the variant's id after a
            // switch.
            return NavigationService.Navigate<ReviewsListViewModel, string>(_productId);
        }
    }
}
