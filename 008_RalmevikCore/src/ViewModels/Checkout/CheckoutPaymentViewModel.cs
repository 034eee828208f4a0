/*
 * Runs the payment step of checkout as an MvvmCross view model. Each time the view appears, it
 * reloads the current basket into the shared checkout state. It then sets the subtotal, the button
 * title, whether the order can be placed and whether rewards can be redeemed. Logged-in members
 * get these from a loyalty calculation when that feature is on, and guests get them from the
 * basket's own order total. The Basket property reads through to that shared state, so totals
 * written here are the ones later checks such as GetApplePayCell read. Commands are built lazily
 * on first access, and MvxInteraction fields let the view model ask the view to run platform
 * payment authorization or animate expandable credit-card rows.
 */
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using DotNetABHApi;
using Humanizer;
using MonkeyCache.FileStore;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Sharpbrake.Client.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using MvvmCross;
using DTODeliveryMethod = Ralmevik.DTO.Enums.DeliveryMethod;
using Ralmevik.SAL;
using MvvmCross.Base;
using System.Net.Mail;

namespace Ralmevik.Core.ViewModels.Checkout {
    public partial class CheckoutPaymentViewModel : BaseListViewModel, IMvxViewModel<CheckoutStep, bool>, ICheckoutViewModel {

        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        /// <summary>
        /// The command is built on first read and cached in its backing field, so every binding
        /// gets the same instance; each command below uses the same lazy pattern.
        /// </summary>
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand ??= new MvxAsyncCommand<BaseCellViewModel>(HandleItemSelectedAction);

        /// <summary>
        /// These explicit interface members hand the base class services to ICheckoutViewModel
        /// callers without adding them to this class's public members.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        private readonly IAggregatedServices _aggregatedServices;
        /// <summary>
        /// An MvxInteraction lets the view model raise a request that only a view subscribed to
        /// AuthorizePaymentInPlatform receives; raising it with no subscriber invokes nothing.
        /// </summary>
        private MvxInteraction<PlatformPaymentAuthorizationArgs> _authorizePaymentInPlatform
               = new MvxInteraction<PlatformPaymentAuthorizationArgs>();
        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePaymentInPlatform => _authorizePaymentInPlatform;

        /// <summary>
        /// A second interaction with its own argument type, PlatformPaymentAffirmAuthorizationArgs,
        /// so the view can handle the two authorization requests separately.
        /// </summary>
        private MvxInteraction<PlatformPaymentAffirmAuthorizationArgs> _authorizeAffirmPaymentInPlatform
              = new MvxInteraction<PlatformPaymentAffirmAuthorizationArgs>();
        public IMvxInteraction<PlatformPaymentAffirmAuthorizationArgs> AuthorizeAffirmPaymentInPlatform => _authorizeAffirmPaymentInPlatform;
        private bool _shouldShowCartButton;
        /// <summary>
        /// The setter is private, so only this view model changes the flag, and SetProperty raises
        /// a change notification only when the value actually differs.
        /// </summary>
        public bool ShouldShowCartButton { get => _shouldShowCartButton; private set => SetProperty(ref _shouldShowCartButton, value); }
        private IMvxAsyncCommand _checkoutCommand;
        public IMvxAsyncCommand CheckoutCommand => _checkoutCommand ??= new MvxAsyncCommand(CheckoutClickAction);
        private IMvxAsyncCommand _startShoppingCommand;
        public IMvxAsyncCommand StartShoppingCommand => _startShoppingCommand ??= (new MvxAsyncCommand(StartShoppingClickActionAsync));
        private IMvxAsyncCommand _loginCommand;
        public IMvxAsyncCommand LoginCommand => _loginCommand ??= (new MvxAsyncCommand(LoginClickAction));
        private IMvxAsyncCommand _signInButtonCommand;
        public IMvxAsyncCommand SignInButtonCommand => _signInButtonCommand ??= new MvxAsyncCommand(SignInButtonClick);
        private IMvxAsyncCommand _JoinButtonCommand;
        public IMvxAsyncCommand JoinButtonCommand => _JoinButtonCommand ??= new MvxAsyncCommand(JoinButtonClick);

        private IMvxAsyncCommand _CloseCartCommand;
        public IMvxAsyncCommand CloseCartCommand => _CloseCartCommand ??= (new MvxAsyncCommand(CloseCartClickAction));
        private IMvxAsyncCommand _showRewardInfoAlert;
        public IMvxAsyncCommand ShowRewardInfoAlert => _showRewardInfoAlert ??= (new MvxAsyncCommand(RewardsInfoClickAction));
        private IMvxAsyncCommand _addressAptCommand;
        public IMvxAsyncCommand AddressAptCommand => _addressAptCommand ??= (new MvxAsyncCommand(AddressAptLabelClick));
        private IMvxAsyncCommand _guestAdditionalPickupInfoCommand;
        public IMvxAsyncCommand GuestAdditionalPickupInfoCommand => _guestAdditionalPickupInfoCommand ??= new MvxAsyncCommand(GuestAdditionalPickupInfoClickActionAsync);
        private IMvxAsyncCommand _poolRedeemClickCommand;
        public IMvxAsyncCommand PoolRedeemClickCommand => _poolRedeemClickCommand ??= (new MvxAsyncCommand(PoolRedeemClickAction));
        private IMvxAsyncCommand _abhRedeemClickCommand;
        public IMvxAsyncCommand ABHRedeemClickCommand => _abhRedeemClickCommand ??= (new MvxAsyncCommand(ABHRedeemClickAction));
        private IMvxAsyncCommand _nonabhRedeemClickCommand;
        public IMvxAsyncCommand NonABHRedeemClickCommand => _nonabhRedeemClickCommand ??= (new MvxAsyncCommand(NonABHRedeemClickAction));
        private IMvxAsyncCommand _abhdetailsCommand;
        public IMvxAsyncCommand ABHDetailsCommandClickCommand => _abhdetailsCommand ??= (new MvxAsyncCommand(ABHDetailsCommandClickAction));
        private IMvxAsyncCommand _nonabhdetailsCommand;
        public IMvxAsyncCommand NonABHDetailsCommandClickCommand => _nonabhdetailsCommand ??= (new MvxAsyncCommand(NonABHDetailsCommandClickAction));
        private IMvxAsyncCommand _showRedeemGiftCellViewCommand;
        public IMvxAsyncCommand ShowRedeemGiftCellViewCommand => _showRedeemGiftCellViewCommand ??= (new MvxAsyncCommand(ShowRedeemGiftCellViewClick));
        private IMvxAsyncCommand _editCreditCardDismissCommand;
        public IMvxAsyncCommand DismissEditCreditCardCommand => _editCreditCardDismissCommand ??= new MvxAsyncCommand(EditCreditCardDismiss);
        private IMvxAsyncCommand _editCreditCardUpdateCommand;
        public IMvxAsyncCommand UpdateEditCreditCardCommand => _editCreditCardUpdateCommand ??= new MvxAsyncCommand(EditCreditCardUpdate);
        //Checkout Payment
        private IMvxAsyncCommand _backCommand;
        public IMvxAsyncCommand BackCommand => _backCommand ??= new MvxAsyncCommand(BackClickAction);
        //PayPal
        private IMvxAsyncCommand _paypalAuthorizeOrderCommand;
        public IMvxAsyncCommand PaypalAuthorizeOrderCommand => _paypalAuthorizeOrderCommand ??= new MvxAsyncCommand(PaypalAuthorizeOrderClickAction);
        private IMvxAsyncCommand _payPalCheckoutCommand;
        public IMvxAsyncCommand PayPalCheckoutCommand => _payPalCheckoutCommand ??= new MvxAsyncCommand(PayPalCheckoutAsync);
        /// <summary>
        /// The minimum combined loyalty points a logged-in member needs before rewards redemption
        /// is offered; ViewAppearing compares the earned plus spent sum against it.
        /// </summary>
        private const int _rewardsDenominator = 20;

        #region - DTO Binding Properties -

        /// <summary>
        /// The binding properties in this region are set-only from the view model; each setter goes
        /// through SetProperty, which stores the value and notifies listeners when it changes.
        /// </summary>
        private string _subtotalTitle;
        public string SubtotalTitle {
            set => SetProperty(ref _subtotalTitle, value);
        }

        private string _checkoutButtonTitle;
        public string CheckoutButtonTitle {
            set => SetProperty(ref _checkoutButtonTitle, value);

        }
        /// <summary>
        /// ViewAppearing sets this true when the computed total is zero or more, so an order
        /// discounted down to zero can still be placed.
        /// </summary>
        private bool _canCheckOut;
        public bool CanCheckOut {
            set => SetProperty(ref _canCheckOut, value);

        }
        /// <summary>
        /// ViewAppearing recomputes this from the points sum, any pending full-rewards coupon and
        /// the three gift-card totals.
        /// </summary>
        private bool _canRedeem;
        public bool CanRedeem {
            set => SetProperty(ref _canRedeem, value);

        }
        /// <summary>
        /// ViewAppearing only ever sets this to false, and only in the branch that offers rewards
        /// redemption.
        /// </summary>
        private bool _canRedeemABH;
        public bool CanRedeemABH {
            set => SetProperty(ref _canRedeemABH, value);

        }
        private bool _canRedeemNonABH;
        public bool CanRedeemNonABH {
            set => SetProperty(ref _canRedeemNonABH, value);

        }
        private string _subtotal;
        public string Subtotal {
            set => SetProperty(ref _subtotal, value);
        }

        private string _adjustedTotal;
        public string AdjustedTotal {
            set => SetProperty(ref _adjustedTotal, value);
        }
        private bool _anchorViewVisible;
        public bool AnchorViewVisible {
            set => SetProperty(ref _anchorViewVisible, value);
        }
        /// <summary>
        /// Injected checkout state; the Basket property reads through it, so basket changes made
        /// here land on the state's basket rather than a separate copy.
        /// </summary>
        private readonly IModelState<CheckoutState> _checkoutState;
        #endregion - DTO Binding Properties -
        /// <summary>
        /// Keeps the aggregated services for this class and also passes them to the base, which
        /// exposes the BasketService, UserDialogs and other services used below.
        /// </summary>
        public CheckoutPaymentViewModel(IAggregatedServices aggregatesServices, IModelState<CheckoutState> checkoutState) : base(aggregatesServices) {
            _aggregatedServices = aggregatesServices;
            _checkoutState = checkoutState;
        }
        #region - Life cycle -
        /// <summary>
        /// Filled by Prepare, which MvvmCross calls with the navigation parameter before the view
        /// lifecycle methods run.
        /// </summary>
        private CheckoutStep _parameter;
        private Basket _initialBasket;
        private bool _skipViewAppearingReload;
        private string _storeId;
        double adjustedTotal;
        private const int _maxNumberOfGiftCardsAllowedPerOrder = 6;
        /// <summary>
        /// This is async void, so its caller does not wait for it; the loading indicator shown
        /// first stays up across the awaited basket and loyalty calls until it is hidden at the
        /// end.
        /// </summary>
        public override async void ViewAppearing() {
            UserDialogs.ShowLoading();
            _skipViewAppearingReload = false;
            base.ViewAppearing();

            // A missing basket, or one whose ProductItems is null or empty, closes the view; a
            // null ProductItems counts as zero items.
            var basket = await BasketService.GetCurrentBasketAsync();
            if (basket == null || (basket.ProductItems?.Count() ?? 0) == 0) {
                this.NavigationService.Close(this);
            }
            else {
                // The checkout state keeps its own copy of the basket. Later coupon checks read
                // from this copy, and so does the Basket property.
                this._checkoutState.State.Basket = basket;
            }     
                // Empties the list source before the totals are recomputed below.
                _itemsCollectionView.ItemsSource = Enumerable.Empty<EntryCheckoutCellViewModel>();
            // There are three paths: a non-guest who is not logged in gets the login status cell,
            // and a logged-in member gets totals from the loyalty calculation only when that
            // feature is on. A guest gets totals from the basket itself. A logged-in member with
            // loyalty disabled gets no totals set here.
            if (!this.isGuestCheckout) {
                if (!this.IsUserLoggedIn) {
                    this.GetLoginStatusCell();
                }
                else {
                    if (Settings.IsABHLoyaltyEnabled) {

                        var result = await BasketService.GetLoyaltyCalc();

                        // Only an OK response updates the values: Enum.GetName turns the OK member
                        // into its name, which is compared with the status string. Any other
                        // status leaves the previously bound values unchanged.
                        if (result.StatusCode == Enum.GetName(typeof(DTO.Enums.HttpStatusCode), DTO.Enums.HttpStatusCode.OK)) {
                            Subtotal = CurrencyTools.FormattedUserFriendlyCurrency(result.TenderTotalExcludingTax);
                            // Writes the loyalty total into the shared basket; GetApplePayCell
                            // later passes AdjustedMerchandizeTotalPrice to the device check.
                            Basket.AdjustedMerchandizeTotalPrice = result.TenderTotalExcludingTax;


                            // For example, three product items give "Subtotal (3 items)" and one
                            // gives "Subtotal (1 item)".
                            SubtotalTitle = "Subtotal (" + Basket.ProductItems.Count().ToString() + (Basket.ProductItems.Count() > 1 ? " items)" : " item)");
                            CheckoutButtonTitle = "Place order";

                            CanCheckOut = result.TenderTotalExcludingTax >= 0 ? true : false;

                            // Points are earned plus spent. For example, 15 earned and 10 spent
                            // sum to 25, which meets the 20-point minimum, so redemption is
                            // offered when ClubReward is above zero and every gift-card total is
                            // zero.
                            var currentPoints = result.LoyaltyAccount.EarnedPoints + result.LoyaltyAccount.SpentPoints;

                            // Only the first coupon that is not bound is inspected. If its code
                            // matches the full-rewards setting, ignoring case, redemption is
                            // turned off, and the club reward amount is put into CouponCode and
                            // passed to CheckCode.
                            if (_checkoutState.State.Basket.CouponItems != null && _checkoutState.State.Basket.CouponItems.Where(p => !p.IsBound).FirstOrDefault() != null) {
                                if ((_checkoutState.State.Basket.CouponItems.Where(p => !p.IsBound).FirstOrDefault().Code).ToLower().Equals(Settings.ApplyFullRewardsPoints.ToLower())) {
                                    CanRedeem = false;
                                    CouponCode = result.ClubReward;
                                    CheckCode();
                                }
                                else {
                                    // Any nonzero gift-card total, of any of the three kinds,
                                    // blocks rewards redemption.
                                    if (Basket.ABHGiftTotal == 0 && Basket.ClutchGiftTotal == 0 && Basket.NonABHGiftTotal == 0) {
                                        CanRedeem = currentPoints >= _rewardsDenominator && result.ClubReward > 0;

                                    }
                                    else {
                                        CanRedeem = false;
                                    }
                                }
                            }
                            else {
                                // When the amount is already redeemed, none of the redeem flags
                                // are touched here, so they keep whatever values they held before.
                                if (!Basket.IsAmountAlreadyReedemed) {
                                    if (Basket.ABHGiftTotal == 0 && Basket.ClutchGiftTotal == 0 && Basket.NonABHGiftTotal == 0) {
                                        CanRedeem = currentPoints >= _rewardsDenominator && result.ClubReward > 0;
                                        CanRedeemABH = false;// Cannot allow user to redeem GC + rewards
                                        CanRedeemNonABH = false; // Cannot allow user to redeem GC + rewards
                                    }
                                    else {
                                        CanRedeem = false;
                                    }
                                }


                            }
                        }
                    }
                }
            }
            else {

                // Guests get no loyalty call. The basket's OrderTotal is shown with the F format,
                // so 12.5 becomes $12.50 under a culture with two decimal digits, and it is copied
                // into AdjustedMerchandizeTotalPrice.
                Subtotal = $"${Basket.OrderTotal:F}";
                Basket.AdjustedMerchandizeTotalPrice = Basket.OrderTotal;

                SubtotalTitle = "Subtotal (" + Basket.ProductItems.Count().ToString() + (Basket.ProductItems.Count() > 1 ? " items)" : " item)");
                CheckoutButtonTitle = "Place order";
                CanCheckOut = Basket.OrderTotal >= 0 ? true : false;
                // This uses the same coupon rule as for members but without the points test: a
                // guest can redeem whenever no full-rewards coupon is pending and all gift-card
                // totals are zero.
                if (Basket.CouponItems != null && Basket.CouponItems.Where(p => !p.IsBound).FirstOrDefault() != null) {
                    if ((Basket.CouponItems.Where(p => !p.IsBound).FirstOrDefault().Code).ToLower().Equals(Settings.ApplyFullRewardsPoints.ToLower())) {
                        CanRedeem = false;
                    }
                    else {
                        if (Basket.ABHGiftTotal == 0 && Basket.ClutchGiftTotal == 0 && Basket.NonABHGiftTotal == 0) {
                            CanRedeem = true;

                        }
                        else {
                            CanRedeem = false;
                        }
                    }
                }
                else {
                    if (Basket.ABHGiftTotal == 0 && Basket.ClutchGiftTotal == 0 && Basket.NonABHGiftTotal == 0) {
                        CanRedeem = true;

                    }
                    else {
                        CanRedeem = false;
                    }
                }
            }
            UserDialogs.HideLoading();
        }

        public void Prepare(CheckoutStep parameter) {
            this._parameter = parameter;
        }

        private void LogMissingShipmentCriticalError(DTODeliveryMethod deliveryMethod) {

        }
        /// <summary>
        /// Stores the order total for the edit-card flow and rebuilds the saved-card list. A null
        /// result or empty data leaves the flag false and _giftCards as it was. The flag turns true
        /// whenever any instrument is returned, before filtering, so it can be true while no credit
        /// card remains after the filter.
        /// </summary>
        public void LoadSaveCreditCards(CustomerPaymentInstrumentResult _result, string orderTotal) {
            this.orderTotalForEditCard = orderTotal;
            IsSavedCreditCardExists = false;
            if (_result != null) {

                if (_result.Data != null) {
                    if (_result.Data.Count > 0) {
                        IsSavedCreditCardExists = true;
                        _giftCards = _result.Data.ToList();
                        // Keeps only the credit-card instruments.
                        _giftCards = _giftCards.Where(x => x.PaymentMethodId == DTO.Enums.PaymentMethodIdEnum.CreditCard).ToList();
                    }
                }
            }




        }
        public override void ViewDestroy(bool viewFinishing = true) {
            base.ViewDestroy(viewFinishing);
        }
        #endregion - Life cycle -
        #region - Cells and cells operation -
        List<BaseCellViewModel> items;
        List<CustomerGiftCardItem> ABHGiftCardItems = new List<CustomerGiftCardItem>();
        List<CustomerGiftCardItem> NonABHGiftCardItems = new List<CustomerGiftCardItem>();

        List<CustomerGiftCardCellViewModel> ABHGiftCardCellViewModelsList = new List<CustomerGiftCardCellViewModel>();
        List<CustomerGiftCardCellViewModel> NonABHGiftCardCellViewModelsList = new List<CustomerGiftCardCellViewModel>();


        List<OrderPaymentInstrument> ABHRedeemedGiftList = new List<OrderPaymentInstrument>();
        List<OrderPaymentInstrument> NonABHRedeemedGiftList = new List<OrderPaymentInstrument>();
        List<OrderPaymentInstrument> ManualGiftCardList = new List<OrderPaymentInstrument>();


        List<AppliedPromoCodeCellViewModel> ManualGiftCardCellList = new List<AppliedPromoCodeCellViewModel>();
        string ProductItemId;
        bool IsABHGiftCardDetailsShown;
        bool IsNonABHGiftCardDetailsShown;
        List<CustomerAddress> AddInfoList1;
        CustomerAddress BillingAddress;

        private List<ProductItem> deliveryItems;
        private List<ProductItem> ShippingItems;
        private bool showAdditionalPickupView;
        //For guest additional pickup person view
        private bool _showGuestAdditionalPickupView;
        private bool _showGuestAddressAptEntry;
        private bool showCheckboxSelected;
        private NewPaymentMethodCellViewModel newPaymentMethodCellView;
        private bool isApplePaySelected;
        bool PerksAvailable;

        private CustomerAddress ShippingAddress;
        private int selectedAddressIndex;
        private int AdditionalAddressCount;
        private OrderShippingInfoCellViewModel shippingInfoCell;
        private CustomerInfo customerInfo;
        private CustomerInfo additionPickupPersonInfo;

        private EntryCheckoutCellViewModel _addressEntry;
        private TextWithUnderlineCellViewModel _addressAptLabelEntry;
        private EntryCheckoutCellViewModel _addressAptEntry;
        private EntryCheckoutCellViewModel _addressCityEntry;
        private EntryCheckoutCellViewModel _addressStateEntry;
        private EntryCheckoutCellViewModel _addressZipEntry;
        private EntryCardCellViewModel _cardNumberEntry;
        private EntryDatePickerCellViewModel _expirationDateEntry;
        private EntrySecureCodeCellViewModel _securityCode;
        private UpdateDismissCellViewModel _buttonEntry;
        private int _errorIndex;
        string CreditCardSecurityCode;

        private MvxInteraction<ExpandCellArgs> _expandCellAnimation = new MvxInteraction<ExpandCellArgs>();
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation => _expandCellAnimation;

        /// <summary>
        /// This is virtual with a default of false, so a subclass can override it to turn row
        /// selection on.
        /// </summary>
        protected virtual bool ShowSelection => false;

        /// <summary>
        /// LoadSaveCreditCards fills this with saved instruments whose payment method is credit
        /// card.
        /// </summary>
        private List<CustomerPaymentInstrument> _giftCards;

        private int editCreditCardIndex;
        private AddNewPaymentCellViewModel addNewPaymentCellViewModel;
        private CreditCardHeaderCellViewModel creditCardHeaderCellViewModel;
        private string paymentInstrumentIdForEditCreditcard;
        private string SubscriptionIdsForEditCreditcard;
        private string SelectedCreditCardNumber;
        private SecureCheckoutButtonCellViewModel placeOrderButtonCellView;
        private Dictionary<String, String> _phoneZipPair;
        private string _customerPhone;



        ReviewOrderCustomerInffoViewModel _contactCellViewModel;
        /// <summary>
        /// Reads through to the shared checkout state on every access, so it returns the basket
        /// stored in ViewAppearing, and assignments to its members change that shared basket.
        /// </summary>
        public Basket Basket => _checkoutState.State.Basket;
        bool isLoggedUserHasPayment;
        bool IsSavedCreditCardExists;
        string orderTotalForEditCard;
        bool isApplePaySupport;
        bool GooglePaySelected;
        /// <summary>
        /// Re-evaluated from the session provider on every read rather than cached.
        /// </summary>
        bool isGuestCheckout => SessionProvider.IsGuestLoggedIn;
        bool isPayPalSelected;
        private PayPalApiService _payPaldotService;
        /// <summary>
        /// These fields are static, so the PayPal order data and authorized id are shared by every
        /// instance of this view model rather than held per screen.
        /// </summary>
        public static PayPalApiService.Order PayPalApiResponseData;
        public static string PayPalOrderAuthorizedId;
        OrderSummaryPaymentMethodCellViewModel _orderPaymentMethodCellViewModel;

        private void GetApplePayCell(List<BaseCellViewModel> items) {
            var grandTotal = Basket.AdjustedMerchandizeTotalPrice;

            if (!Basket.IsUserRedemptionOfPointsAndRewardsPossible) {
                grandTotal = Basket.AdjustedMerchandizeTotalPrice;

            }

            // Apple Pay is offered only if the customer's addresses hold at least one US address. A
            // missing address list makes the comparison false, so that case
            // falls through to the platform check.
            if (AddInfoList1?.Any(x => x.CountryCode == CountryCodeEnum.US) == false) {
                isApplePaySupport = false;
            }

            else {


                try {
                    // Both the feature setting and the device check against the basket's adjusted
                    // total must pass; when the setting is off, the && skips the device call.
                    isApplePaySupport = Settings.ApplePayEnabled && PlatformServiceProvider.Device.IsApplePaySupport(Basket.AdjustedMerchandizeTotalPrice, AdyenService.IsTestMode, ApplePayMerchantIdCountry.US);
                }
                catch (Exception ex) {
                    isApplePaySupport = false;
                    Logger.LogError(string.Format("{0} :: {1} ", nameof(CheckoutPaymentViewModel), nameof(GetApplePayCell)), ex.ToString());
                }
            }
            // Set from the setting alone, whatever the address and Apple Pay checks above decided.
            GooglePaySelected = Settings.GooglePayEnabled;
        }
        /// <summary>
        /// Inserts the new cell at index 3 when a ShippingMethodCellViewModel is already in the
        /// list, and at index 2 otherwise. The type test is exact, so a subclass of that cell does
        /// not count. List.Insert throws if the list holds fewer items than the target index.
        /// </summary>
        private void AddAffirmPaymentOption(List<BaseCellViewModel> items) {
            var newItem = new AffirmPaymentCellViewModel(logo, CheckoutCommand);
            if (items.FirstOrDefault(q => q.GetType() == typeof(ShippingMethodCellViewModel)) != null) {
                items.Insert(3, newItem);
            }
            else {
                items.Insert(2, newItem);
            }

        }
        /// <summary>
        /// Places the PayPal cell by the same index rule as AddAffirmPaymentOption, including the
        /// same exact type test.
        /// </summary>
        private void AddPayPalCell(List<BaseCellViewModel> items) {
            var newItem = new PayPalCheckoutCellViewModel();
            if (items.FirstOrDefault(q => q.GetType() == typeof(ShippingMethodCellViewModel)) != null) {
                items.Insert(3, newItem);
            }
            else {
                items.Insert(2, newItem);
            }

        }
        /// <summary>
        /// Toggles the tapped card row, collapses all the others, then raises ExpandCellAnimation
        /// so the view animates the change. For example, with three cards and index 1, row 1 flips
        /// its checked and expanded flags and gets a child at index 2 with the value 7, while rows
        /// 0 and 2 collapse.
        /// </summary>
        private void addEditCreditEntries(int selectedIndex, CreditCardExpandableCellViewModel cardDetail) {
            // Remembers the instrument id and subscription id of the tapped card for the edit
            // form.
            paymentInstrumentIdForEditCreditcard = cardDetail.paymentInstrumentId;
            SubscriptionIdsForEditCreditcard = cardDetail.SubscriptionId;
            var creditCardExpandableListItem = creditCardExpandableCellView;
            for (var i = 0; i < creditCardExpandableCellView.Count; i++) {
                if (selectedIndex == i) {
                    creditCardExpandableListItem.ElementAt(i).IsChecked = !creditCardExpandableListItem.ElementAt(i).IsChecked;
                    creditCardExpandableListItem.ElementAt(i).IsExpanded = !creditCardExpandableListItem.ElementAt(i).IsExpanded;
                    var children = new int[] { 7 };
                    // For the last row the expansion is forced off after the toggle, so it ends up
                    // collapsed whatever its previous state.
                    if (selectedIndex == creditCardExpandableCellView.Count - 1) {
                        creditCardExpandableListItem.ElementAt(i).IsExpanded = false;
                    }
                    else {
                        if (selectedIndex == 0 && creditCardExpandableCellView.Count == 1) {
                            RemoveEntries();
                        }
                        else
                            creditCardExpandableListItem.ElementAt(i).UpdateChildren(i + 1, children);
                    }
                }
                else {
                    // Every other row collapses. If the header was checked, it is unchecked and
                    // expanded, and in every case it is switched to its add state.
                    creditCardExpandableListItem.ElementAt(i).IsExpanded = false;
                    if (creditCardHeaderCellViewModel.IsChecked) {
                        creditCardHeaderCellViewModel.IsChecked = false; creditCardHeaderCellViewModel.IsExpanded = true;
                    }
                    creditCardHeaderCellViewModel.IsAdd = true;
                }
            }
            _expandCellAnimation.Raise(new ExpandCellArgs(defaultItems, creditCardExpandableCellView));
        }
        /// <summary>
        /// Raises the animation with an empty card list, then puts the header into a checked,
        /// expanded, non-add state.
        /// </summary>
        private void RemoveEntries() {
            var creditCardCells = new List<CreditCardExpandableCellViewModel>();
            _expandCellAnimation.Raise(new ExpandCellArgs(defaultItems, creditCardCells));

            creditCardHeaderCellViewModel.IsExpanded = true;
            creditCardHeaderCellViewModel.IsChecked = true;
            creditCardHeaderCellViewModel.IsAdd = false;
        }
        /// <summary>
        /// Raises the animation with an empty place-order button list alongside defaultItems.
        /// </summary>
        private void RemovedIfNewCardEntriesAndAddPlusSign() {
            var placeOrderButtonCells = new List<SecureCheckoutButtonCellViewModel>();
            _expandCellAnimation.Raise(new ExpandCellArgs(defaultItems, placeOrderButtonCells));
        }
        private void UpdateButtonPaymentSelection(string selectedPaymentMethod) {
        }

        #endregion - Cells and cells operation -

        /// <summary>
        /// Part of the MvvmCross contract for a view model that returns a result; the navigation
        /// service uses it to hand the bool result back when this view model is closed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { set; get; }

        #region - Checkout beginning event -

        private Action<bool> _onCheckoutCommand;


        /// <summary>
        /// Set-only; it stores the callback in _onCheckoutCommand.
        /// </summary>
        public Action<bool> OnCheckoutCommand { set => _onCheckoutCommand = value; }
        #endregion - Checkout beginning event -

        #region - Redeem Gift -

        private bool showRedeemGiftCellView;
        private RedeemGiftCardCellViewModel redeemGiftCellView;
        /// <summary>
        /// Set-only, and it goes through SetProperty like the binding properties above.
        /// </summary>
        public int ErrorIndex {
            set => SetProperty(ref _errorIndex, value);
        }

        private readonly Lazy<DeleteItemDialogViewModel> _deleteDialogViewModelLazy;
        bool ABHmembershipConditionAccepted;
        private readonly Func<ProductItem, Task> _removeItemCallback;

        #endregion - Redeem Gift -

        private Store _store;
        private CreditCardExpandableCellViewModel selectedCreditCardExpandableCellView;
        int Margin;
        PromoCodeCellViewModel promoCodeCell;

        #region - Navigating to Apple Pay by using http URL  -
        IMvxAsyncCommand _checkoutVisibilityCommand;
        /// <summary>
        /// Built lazily and cached like the other commands.
        /// </summary>
        public IMvxAsyncCommand CheckoutVisibilityCommand => _checkoutVisibilityCommand ??= (new MvxAsyncCommand(CheckoutVisibilityClickAction));


        #endregion - Navigating to Apple Pay by using http URL  -
    }
}
