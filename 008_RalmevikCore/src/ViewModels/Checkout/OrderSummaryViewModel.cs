/*
 * Drives the order review step of checkout. RefreshViewAsync rebuilds the whole cell list from the
 * basket held in the shared IModelState<CheckoutState>. Each user action (editing the cart or
 * pickup person, choosing payment, addresses or a shipping method, gift cards, perks, promo codes)
 * sends a change through BasketService, stores the returned basket in that state and calls
 * RefreshViewAsync again. Setting State.Basket to null makes the next refresh fetch the current
 * basket. DoPlaceOrder validates, adjusts payment instruments, places the order, then authorizes
 * each order payment before opening the confirmation screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Acr.UserDialogs;
using Strings = Ralmevik.Core.Tools.Strings;
using Order = Ralmevik.DTO.Salesforce.Order;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public partial class OrderSummaryViewModel : BaseListViewModel, ICheckoutViewModel
    {
        /// <summary>
        /// The "apply gift card" button is offered only while fewer than this many gift card
        /// payments are on the basket. With 0 or 1 applied the button is shown; with 2 it is
        /// hidden.
        /// </summary>
        private const int _maxNumberOfGiftCardsAllowedPerOrder = 2;

        /// <summary>
        /// Read once in the constructor from the session customer, and null when there is no
        /// session.
        /// </summary>
        readonly string _storeId;
        /// <summary>
        /// Set to true while a payment or address picker is open. ViewAppearing fires again when
        /// the picker closes, and without this flag it would null the basket and start a second
        /// refresh alongside the one the picker flow runs itself. Every exit path of those flows
        /// sets it back to false.
        /// </summary>
        private bool _skipViewAppearingReload;
        private ButtonStyle _anchorButtonStyle;
        private string _grandTotal;
        /// <summary>
        /// Set together with ShowStandardPaymentAnchorView at the end of a refresh, only when the
        /// basket is complete. When set, the two hold opposite values. Otherwise both keep the
        /// values from the previous refresh.
        /// </summary>
        private bool _showDevicePaymentAnchorView;
        private bool _showStandardPaymentAnchorView;
        /// <summary>
        /// Each command field stays null until its property is first read. The property then
        /// creates the MvxAsyncCommand and returns the same instance on every later read.
        /// </summary>
        private MvxAsyncCommand _placeOrderButtonCommand;
        private MvxAsyncCommand _backCommand;
        private MvxAsyncCommand _addPaymentMethodButtonCommand;
        private MvxAsyncCommand _showRewardInfoAlert;
        private MvxAsyncCommand _changePickupPersonCommand;
        /// <summary>
        /// Shared checkout state. Its Basket is the single basket that every method here reads and
        /// replaces. A null Basket means the next RefreshViewAsync must fetch the current basket
        /// from BasketService.
        /// </summary>
        private readonly IModelState<CheckoutState> _checkoutState;
        /// <summary>
        /// The view handles this interaction to run platform payment authorization. DoPlaceOrder
        /// awaits PerformPlatformAuthorizationAsync on it for a device token, and the constructor
        /// attaches OnAuthorizePaymentRequested to its Requested event.
        /// </summary>
        private MvxInteraction<PlatformPaymentAuthorizationArgs> _authorizePaymentInPlatform = new MvxInteraction<PlatformPaymentAuthorizationArgs>();
        /// <summary>
        /// Kept across refreshes so that a security code typed into the card cell survives a
        /// rebuild while the same card stays on the basket. GetPaymentCell replaces it when the
        /// card changes and sets it to null for ApplePay. CanPlaceOrder and DoPlaceOrder read the
        /// CVV from it.
        /// </summary>
        private OrderSummaryPaymentMethodCellViewModel _orderPaymentMethodCellViewModel;
        /// <summary>
        /// The most recently built pickup contact cell. CanPlaceOrder checks it, but only when the
        /// basket has store pickup items.
        /// </summary>
        private ReviewPickupPersonCellViewModel _contactCellViewModel;

        /// <summary>
        /// Explicit interface members pass the base class services to ICheckoutViewModel consumers
        /// without adding new public members to this class.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        public string PlaceOrderButtonTitle => Strings.Place_Order;

        public ButtonStyle PlaceOrderButtonStyle
        {
            get => _anchorButtonStyle;
            set => SetProperty(ref _anchorButtonStyle, value);
        }

        public string GrandTotal
        {
            get => _grandTotal;
            set => SetProperty(ref _grandTotal, value);
        }

        public bool ShowDevicePaymentAnchorView
        {
            get => _showDevicePaymentAnchorView;
            set => SetProperty(ref _showDevicePaymentAnchorView, value);
        }

        public bool ShowStandardPaymentAnchorView
        {
            get => _showStandardPaymentAnchorView;
            set => SetProperty(ref _showStandardPaymentAnchorView, value);
        }

        public IMvxAsyncCommand PlaceOrderButtonCommand
        {
            get => _placeOrderButtonCommand ?? (_placeOrderButtonCommand = new MvxAsyncCommand(DoPlaceOrder));
        }

        public IMvxAsyncCommand BackCommand
        {
            get => _backCommand ?? (_backCommand = new MvxAsyncCommand(OnBackPressed));
        }

        public IMvxAsyncCommand AddPaymentMethodButtonCommand
        {
            get => _addPaymentMethodButtonCommand ?? (_addPaymentMethodButtonCommand = new MvxAsyncCommand(AddPaymentMethodAsync));
        }

        public IMvxAsyncCommand ShowRewardInfoAlert
        {
            get => _showRewardInfoAlert ?? (_showRewardInfoAlert = new MvxAsyncCommand(ShowRewardInfoAlertAsync));
        }

        private Task ShowRewardInfoAlertAsync()
        {
            return UserDialogs.AlertAsync(new AlertConfig
            {
                Title = Strings.EstimatedPoolPerksEarned,
                Message = Strings.EstimatedPerksRewardsText
            });
        }

        public IMvxAsyncCommand ChangePickupPersonCommand
        {
            get => _changePickupPersonCommand ?? (_changePickupPersonCommand = new MvxAsyncCommand(ChangePickupPerson));
        }

        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePaymentInPlatform => 
            _authorizePaymentInPlatform;

        /// <summary>
        /// Reads straight through to the shared state, so it is null between a reset and the next
        /// completed fetch.
        /// </summary>
        public Basket Basket => _checkoutState.State.Basket;

        /// <summary>
        /// The Requested subscription is made once, here, and covers the whole lifetime of the view
        /// model.
        /// </summary>
        public OrderSummaryViewModel(IAggregatedServices services, IModelState<CheckoutState> checkoutState) : base(services)
        {
            ViewTitle = Strings.Review_Order;
            _storeId = SessionProvider.Session?.Customer.CDefaultPickupStore;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;
            _checkoutState = checkoutState;
            _authorizePaymentInPlatform.Requested += OnAuthorizePaymentRequested;
        }

        /// <summary>
        /// Clears any basket left in the shared state by earlier checkout steps, so the first
        /// refresh fetches a fresh one.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            _checkoutState.State.Basket = null;
        }

        /// <summary>
        /// Every appearance discards the held basket and rebuilds the list. The only exception is
        /// while a payment or address picker flow has set _skipViewAppearingReload.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            if (!_skipViewAppearingReload)
            {
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
            }
        }

        /// <summary>
        /// Coming back from the background always refetches, so the list matches the basket
        /// currently returned by BasketService.
        /// </summary>
        public override async Task OnApplicationForegrounded()
        {
            await base.OnApplicationForegrounded();
            _checkoutState.State.Basket = null;
            await RefreshViewAsync();
        }

        /// <summary>
        /// Builds the sections in a fixed order: items, pickup contact, payment with gift cards and
        /// billing address, perks and promo codes, shipping, order total, terms. ListItems is
        /// assigned only at the very end, so any early return leaves the previous list on screen.
        /// Several branches change the basket, call RefreshViewAsync recursively and return, so the
        /// inner call builds the list from the updated basket. HandleUnauthorized and
        /// HandleApiErrorAsync are handed to GetFromApi for failures.
        /// </summary>
        private Task RefreshViewAsync()
        {
            return GetFromApi(async () =>
            {
                // Cells are collected in a local list and published in one assignment at the end.
                var listItems = new List<BaseCellViewModel>();

                // A fetch happens only when the basket was reset. Callers that just stored a
                // basket returned by an update call leave it set, so no extra request is made.
                if (_checkoutState.State.Basket is null)
                {
                    _checkoutState.State.Basket = await BasketService.GetCurrentBasketAsync();
                }
                
                // Still null after the fetch means no basket could be found. The error is logged,
                // an alert is shown and the checkout modal is closed, and no list is built.
                if (_checkoutState.State.Basket is null)
                {
                    LogCriticalError();
                    await UserDialogs.AlertAsync(new AlertConfig().SetTitle(Ralmevik.Core.Tools.Strings.Oops_Client).SetMessage(Ralmevik.Core.Tools.Strings.Something_Went_Wrong));
                    await NavigationService.ChangePresentation(new CloseModalPresentationHint());
                }
                else
                {
                    // A total of 0 shows the ZeroSubtotal text. Otherwise the "F" format gives the
                    // culture's default number of decimals; under a two-digit culture, 42.5
                    // becomes "$42.50".
                    GrandTotal = _checkoutState.State.Basket.OrderTotal == 0 ? Strings.ZeroSubtotal : $"${_checkoutState.State.Basket.OrderTotal:F}";

                    _checkoutState.State.Basket.HasValidPayment();

                    // Product data for the whole basket is fetched once here. Items that are not
                    // picked up or shipped to a store take their product from this result.
                    var productsAsync = await ShopService.GetProductsAsync(_checkoutState.State.Basket);

                    // When the helper reports out-of-stock items, an alert is shown and the
                    // refresh restarts from the basket state the helper left behind.
                    var isInvalid = await this.HandleItemsOutOfStockForBasketState(_checkoutState);
                    if (isInvalid)
                    {
                        await UserDialogs.AlertAsync(new AlertConfig()
                        {
                            Title = Strings.OutOfStockAlertTitle,
                            Message = Strings.OutOfStockAlertMessage,
                        });

                        await RefreshViewAsync();
                        return;
                    }

                    listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                    listItems.Add(new RoundedTextHeaderCellViewModel(Strings.Items));

                    // Items are listed shipment by shipment, each item under the shipment whose
                    // ShipmentId it carries. An item whose ShipmentId matches no shipment is not
                    // listed.
                    foreach (var shipment in _checkoutState.State.Basket.Shipments)
                    {
                        foreach (var productItem in _checkoutState.State.Basket.ProductItems
                            .Where(x => x.ShipmentId == shipment.ShipmentId))
                        {
                            // Pickup and ship-to-store items fetch their product details one by
                            // one, using the item's ShipToLocationId. All other items reuse the
                            // batch result fetched above.
                            if (productItem.DeliveryMethod == DeliveryMethod.PickUpAtStore || productItem.DeliveryMethod == DeliveryMethod.ShipToStore)
                            {
                                var product = await ShopService.GetProductDetailsByIdAsync(productItem.ProductId, productItem.ShipToLocationId);
                                listItems.Add(new OrderDetailsCartProductCellViewModel(productItem, product, false, EditBasket, false));
                            }
                            else
                            {
                                var product = productsAsync.First(x => x.Id == productItem.ProductId);
                                listItems.Add(new OrderDetailsCartProductCellViewModel(productItem, product, false, EditBasket, false));
                            }
                        }
                    }

                    // Each section follows the same pattern: a thick separator, a rounded header,
                    // its cells, and a rounded bottom on the last cell. Here the last product cell
                    // closes the Items section.
                    listItems.OfType<OrderDetailsCartProductCellViewModel>().Last().SetHasRoundBottom();

                    // Show pickup person
                    if (_checkoutState.State.Basket.HasStorePickupItems())
                    {
                        listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                        listItems.Add(new RoundedTextHeaderCellViewModel(Strings.PickupContact));

                        // The first ship-to-store or pickup shipment supplies the pickup contact,
                        // taken from its shipping address.
                        var deliveryShipment = _checkoutState.State.Basket.Shipments.FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.ShipToStore || x.DeliveryMethod == DeliveryMethod.PickUpAtStore);

                        // A store shipment with no shipping address is treated as unrecoverable.
                        // The error is logged, the basket is cleared and checkout is closed.
                        if (deliveryShipment?.ShippingAddress == null)
                        {
                            LogMissingShipmentCriticalError(DeliveryMethod.PickUpAtStore);
                            await ClearAndCloseOnCriticalError();
                            return;
                        }

                        Contact authorizedPickupContact = null;
                        // When the shipping address has no first name, the cell is given a null
                        // contact. Otherwise a contact is built from the address name and phone
                        // plus the basket's customer email.
                        if (!string.IsNullOrEmpty(deliveryShipment.ShippingAddress.FirstName))
                        {
                            authorizedPickupContact = new Contact
                            {
                                FirstName = deliveryShipment.ShippingAddress.FirstName,
                                LastName = deliveryShipment.ShippingAddress.LastName,
                                Phone = deliveryShipment.ShippingAddress.Phone,
                                Email = _checkoutState.State.Basket.CustomerInfo.Email
                            };
                        }
                        _contactCellViewModel = new ReviewPickupPersonCellViewModel(authorizedPickupContact, true, ChangePickupPersonCommand, false);
                        _contactCellViewModel.SetHasRoundBottom();
                        listItems.Add(_contactCellViewModel);


                        // An authorized pickup person set on the basket gets its own StorePickup
                        // section, shown after the pickup contact.
                        if (_checkoutState.State.Basket.HasPickupPerson())
                        {
                            listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                            listItems.Add(new RoundedTextHeaderCellViewModel(Strings.StorePickup));
                            var authorizedPickupContactViewModel = new ReviewPickupPersonCellViewModel(new Contact
                            {
                                FirstName = _checkoutState.State.Basket.AuthorizedPickupPersonFirstName,
                                LastName = _checkoutState.State.Basket.AuthorizedPickupPersonLastName,
                                Phone = _checkoutState.State.Basket.AuthorizedPickupPersonPhone,
                                Email = _checkoutState.State.Basket.AuthorizedPickupPersonEmail

                            }, true, ChangePickupPersonCommand, false);
                            authorizedPickupContactViewModel.SetHasRoundBottom();
                            listItems.Add(authorizedPickupContactViewModel);
                        }
                    }
                    else if (_checkoutState.State.Basket.GetStorePickupContact() != null)
                    {
                        _checkoutState.State.Basket = await BasketService.ClearPickupPersonAsync();
                    }

                    listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                    listItems.Add(new RoundedTextHeaderCellViewModel(Strings.Payment));

                    // The primary payment is the first ApplePay or CreditCard instrument. Gift
                    // certificate payments are excluded here and listed separately below.
                    var paymentInstrument = _checkoutState.State.Basket.PaymentInstruments
                        .Where(x => x.PaymentMethodId == PaymentMethodIdEnum.ApplePay || x.PaymentMethodId == PaymentMethodIdEnum.CreditCard)
                        .First();

                    listItems.Add(GetPaymentCell(paymentInstrument));

                    // For logged-in users, SelectedPayment is rebuilt from the basket. An ApplePay
                    // instrument is used directly. A card is used only when it Equals one of the
                    // customer's saved cards; if none matches, SelectedPayment keeps its earlier
                    // value. For guests it is left as AddPaymentMethodAsync set it.
                    if (SessionProvider.IsUserLoggedIn)
                    {
                        if (paymentInstrument.PaymentMethodId == PaymentMethodIdEnum.ApplePay)
                            _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromOrderPaymentInstrument(paymentInstrument);
                        else
                        {
                            var paymentCard = (await CustomerService.GetPaymentCardsAsync())?.Data
                                ?.FirstOrDefault(x => x.Equals(paymentInstrument.PaymentCard));
                            if (paymentCard != null)
                                _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromCustomerPaymentInstrument(paymentCard);
                        }
                    }

                    //Add Gift Cards
                    var giftCards = _checkoutState.State.Basket.GiftCardPayments();

                    if (giftCards.Count < _maxNumberOfGiftCardsAllowedPerOrder)
                        listItems.Add(new RoundedTitleButtonCellViewModel(Ralmevik.Core.Tools.Strings.ApplyGiftCard, Ralmevik.Core.Tools.Strings.Add, GoToAddGiftCard));

                    // Amounts are recalculated before the cards are shown. The list is then read
                    // again, because recalculation replaces the basket and may remove cards.
                    if (giftCards.Any())
                    {
                        await RecalculateGiftCardAmountsIfNeeded();

                        giftCards = _checkoutState.State.Basket.GiftCardPayments();
                        listItems.Add(new OrderSummaryTitleCellViewModel(Ralmevik.Core.Tools.Strings.GiftCards));

                        foreach (var giftCardItem in giftCards)
                        {
                            // Each card's balance is fetched live from the gift certificate
                            // service for display.
                            var giftCard = (await BasketService.GetGiftCertificateDetails(giftCardItem.GiftCardNumber, giftCardItem.GiftCardPin))
                                .GetCardDetails(giftCardItem.GiftCardNumber)
                                ?.Card;

                            // If the details of a card can't be read, that card is removed and the
                            // view is rebuilt from the updated basket.
                            if (giftCard == null)
                            {
                                _checkoutState.State.Basket = await BasketService
                                    .RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, giftCardItem.PaymentInstrumentId);

                                await UserDialogs.AlertAsync(new AlertConfig()
                                    .SetTitle(Strings.Oops_Client)
                                    .SetMessage(Strings.Something_Went_Wrong));
                                await RefreshViewAsync();
                                return;
                            }

                            listItems.Add(new GiftCardDetailCellViewModel(
                                giftCardItem,
                                giftCard.GetBalance(),
                                RemoveGiftCardAsync));
                        }
                    }

                    // The billing address cell gets no header of its own. It comes right after the
                    // payment and gift card cells and closes the Payment section.
                    var billingAddressCellViewModel = GetAddressCell(_checkoutState.State.Basket.BillingAddress, CheckoutStep.BillingAddress);
                    billingAddressCellViewModel.SetHasRoundBottom();
                    listItems.Add(billingAddressCellViewModel);
                    listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                    // A null CouponItems collection counts as having no coupons.
                    var hasCoupons = _checkoutState.State.Basket.CouponItems?.Any() == true;
                    var perksCoupons = _checkoutState.State.Basket.GetPerksCoupons();

                    // The member deals button and the promo code cell are built before the
                    // branches below, so the rounded-bottom choice further down can reach
                    // whichever of them ends the section.
                    var memberdealsButton = new RoundedTitleButtonCellViewModel(Ralmevik.Core.Tools.Strings.RedeemMemberDeals, Ralmevik.Core.Tools.Strings.Add, GoToMemberDealsList);

                    var promocodeCell = new PromoCodeCellViewModel(AddPromoCodeAsync);
                    if (SessionProvider.IsUserLoggedIn)
                    {
                        var loyaltyProfile = await RewardsService.GetLoyaltyProfileAsync();

                        listItems.Add(new RoundedTextHeaderCellViewModel(Strings.RalmevikPoolPerksMemberDeals));
                        if (loyaltyProfile.TotalPerksValue > 0)
                        {
                            // Example: TotalPerksValue 10 with 3 perks coupons already applied
                            // gives 7 available. An OrderTotal of 5.20 rounds up to a maximum of
                            // 6, so the apply cell offers 6. With an OrderTotal of 12, it offers
                            // all 7.
                            var availablePerks = loyaltyProfile.TotalPerksValue - perksCoupons.Count;
                            var maximumAllowed = (int) Math.Ceiling(_checkoutState.State.Basket.OrderTotal);

                            listItems.Add(new CheckoutAvailableRewardsCellViewModel(availablePerks, ShowRewardsInfoAsync));
                            listItems.Add(new ApplyRewardsCellViewModel(UpdateBasketWithRewardPerksAsync,
                                availablePerks > maximumAllowed ? maximumAllowed : availablePerks));
                        }

                        listItems.Add(promocodeCell);
                        listItems.Add(memberdealsButton);
                    }
                    else
                    {
                        listItems.Add(new RoundedTextHeaderCellViewModel(Strings.PromoCode));
                        listItems.Add(promocodeCell);
                    }

                    // The section's rounded bottom goes to the last applied coupon cell, or to the
                    // header if no coupon cell was added. Without coupons it goes to the promo
                    // cell for guests, or to the member deals button for logged-in users.
                    AppliedPromoCodeCellViewModel cell = null;

                    if (hasCoupons)
                    {
                        var appliedPromsHeader = new MarginedTextHeaderCellViewModel(Strings.AppliedPromotions, Ralmevik.Core.Tools.Constants.Colors.Black);
                        listItems.Add(appliedPromsHeader);

                        var promoCodes = _checkoutState.State.Basket.GetNonPerksCoupons();
                        // All perks coupons share one cell. Removing it clears every perk, because
                        // RemoveAppliedRewardDollars calls UpdateBasketWithRewardPerksAsync with
                        // 0. Each other coupon code gets its own cell with its own remove action.
                        if (perksCoupons.Any())
                            listItems.Add(new AppliedPromoCodeCellViewModel(perksCoupons, RemoveAppliedRewardDollars));

                        if (promoCodes.Any())
                            listItems.AddRange(promoCodes.Select(x => new AppliedPromoCodeCellViewModel(x, RemovePromoCodeAsync)));

                        // When neither coupon list added a cell, the last item is the header
                        // itself, so the header takes the rounded bottom.
                        cell = listItems.Last() as AppliedPromoCodeCellViewModel;
                        if (cell != null)
                            cell.SetHasRoundBottom();
                        else
                            appliedPromsHeader.SetHasRoundBottom();
                    }
                    else if (!SessionProvider.IsUserLoggedIn)
                    {
                        promocodeCell.SetHasRoundBottom();
                    }
                    else
                    {
                        memberdealsButton.SetHasRoundBottom();
                    }

                    // Shipping cells
                    if (_checkoutState.State.Basket.HasShipItems())
                    {
                        listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                        listItems.Add(new RoundedTextHeaderCellViewModel(Strings.Shipping));

                        if (_checkoutState.State.Basket.HasValidShippingAddress())
                        {
                            // A shipment with a null DeliveryMethod counts as ship-to-address
                            // here. OnShippingAddressSet, SelectedShippingMethod and
                            // GetShippingMethodsCellAsync use the same rule.
                            var shipment = _checkoutState.State.Basket.Shipments
                                .First(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null);

                            if (shipment == null)
                            {
                                LogMissingShipmentCriticalError(DeliveryMethod.ShipToAddress);
                                await ClearAndCloseOnCriticalError();
                                return;
                            }

                            listItems.Add(GetAddressCell(shipment.ShippingAddress, CheckoutStep.ShippingAddress));

                            // GetShippingMethodsCellAsync may apply the default shipping method,
                            // replace the basket and run a nested refresh that publishes its own
                            // list. The reference comparison detects that replacement and drops
                            // this outdated build, so it does not overwrite the newer list.
                            var basketBeforeShippingCell = _checkoutState.State.Basket;
                            var shippingCell = await GetShippingMethodsCellAsync();
                            if (!ReferenceEquals(basketBeforeShippingCell, _checkoutState.State.Basket))
                                return;
                            // A null result means there were no applicable methods or no matching
                            // shipment, and the section then has no methods cell.
                            if (shippingCell != null)
                            {
                                shippingCell.SetHasRoundBottom();
                                listItems.Add(shippingCell);
                            }
                        }
                        else
                        {
                            var shippingAddressCell = GetAddressCell(null, CheckoutStep.ShippingAddress);
                            shippingAddressCell.SetHasRoundBottom();
                            listItems.Add(shippingAddressCell);
                        }
                    }

                    listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                    listItems.Add(new RoundedTextHeaderCellViewModel(Strings.OrderTotal));
                    listItems.Add(new OrderSummaryTotalCellViewModel(_checkoutState.State.Basket, SessionProvider.IsUserLoggedIn, ShowRewardInfoAlert));

                    // With ApplePay, the device payment anchor appears only when the billing
                    // address, shipping address and shipping method are all valid; otherwise the
                    // standard anchor is shown. Any other payment always uses the standard anchor.
                    if (_checkoutState.State.Basket.IsCompleteBasket())
                    {
                        if (paymentInstrument.PaymentMethodId == PaymentMethodIdEnum.ApplePay)
                        {
                            ShowDevicePaymentAnchorView =
                                _checkoutState.State.Basket.HasValidBillingAddress() &&
                                _checkoutState.State.Basket.HasValidShippingAddress() &&
                                _checkoutState.State.Basket.HasValidShippingMethod();
                            ShowStandardPaymentAnchorView = !ShowDevicePaymentAnchorView;
                        }
                        else
                        {
                            ShowDevicePaymentAnchorView = false;
                            ShowStandardPaymentAnchorView = true;
                        }
                    }

                    var termsAndConditionsCell = new OrderSummaryTermsAndConditionsCellViewModel();
                    termsAndConditionsCell.SetHasRoundBottom();
                    listItems.Add(termsAndConditionsCell);

                    listItems.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));
                    // The whole collection is replaced rather than edited in place, so the view
                    // receives one change for the full rebuild.
                    ListItems = new ObservableCollection<BaseCellViewModel>(listItems);
                }
            }, true, HandleUnauthorized, HandleApiErrorAsync);
        }

        /// <summary>
        /// The pickup person screen returns true when it changed something. Only then is the basket
        /// dropped and the list rebuilt.
        /// </summary>
        private async Task ChangePickupPerson()
        { 
            var hasChanged = await NavigationService.Navigate<StorePickupViewModel, CheckoutStep, bool>(CheckoutStep.OrderSummary);
            if(hasChanged)
            {
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
            }
        }

        /// <summary>
        /// Same pattern as ChangePickupPerson, but opens the cart. Each product cell is given this
        /// method as its edit action.
        /// </summary>
        private async Task EditBasket()
        {
            var hasChanged = await NavigationService.Navigate<CartViewModel, CheckoutStep, bool>(CheckoutStep.OrderSummary);
            if (hasChanged)
            {
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
            }
        }

        /// <summary>
        /// Removes the gift card instrument from the basket, stores the returned basket and
        /// rebuilds the list. No unauthorized handler is passed.
        /// </summary>
        private Task RemoveGiftCardAsync(OrderPaymentInstrument paymentInstrument)
            => GetFromApi(async () =>
            {
                _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, paymentInstrument.PaymentInstrumentId);
                await RefreshViewAsync();
            }, true, null, HandleApiErrorAsync);

        /// <summary>
        /// The basket supplies a delta and a direction. Cards are visited from the smallest Amount
        /// up. Increase example: delta 30, card A holds 10 of a 25 balance, card B holds 20 of a 50
        /// balance. A can add 15 and becomes 25, leaving 15. B adds 15 and becomes 35, leaving 0,
        /// so the loop stops. Decrease example: delta 12. A gives up its full 10, drops to 0 and is
        /// removed. B gives up 2 and becomes 18.
        /// </summary>
        private async Task RecalculateGiftCardAmountsIfNeeded()
        {
            var recalculateModel = _checkoutState.State.Basket.GetGiftCardRecalculateModel();
            var itemsToCheck = _checkoutState.State.Basket.GiftCardPayments().OrderBy(x => x.Amount);
            // A delta of zero or below leaves every card unchanged.
            if (recalculateModel.DeltaAmount > 0)
            {
                foreach (var card in itemsToCheck)
                {
                    var receivedCertificate = await BasketService.GetGiftCertificateDetails(card.GiftCardNumber, card.GiftCardPin);
                    var giftCard = receivedCertificate.GetCardDetails(card.GiftCardNumber);

                    if (giftCard != null)
                    {
                        // On an increase, a card can add at most its unheld balance. On a
                        // decrease, a card can give up at most its current hold.
                        var availableAmount = recalculateModel.DecreaseHold ? card.Amount : giftCard.Balance - card.Amount;
                        var changeAmount = availableAmount < recalculateModel.DeltaAmount ? availableAmount : recalculateModel.DeltaAmount;

                        // The new amount is written onto the card object before the request is
                        // built, so the request carries the adjusted value.
                        if (recalculateModel.DecreaseHold)
                            card.Amount -= changeAmount;
                        else
                            card.Amount += changeAmount;

                        var sendCard = new BasketPaymentInstrumentRequest()
                        {
                            PaymentMethodId = PaymentMethodIdEnum.GiftCertificate,
                            GiftCardNumber = card.GiftCardNumber,
                            GiftCardPin = card.GiftCardPin,
                            Amount = card.Amount
                        };

                        // A card whose amount reaches 0 is removed from the basket instead of
                        // being updated to a zero hold.
                        if (card.Amount > 0)
                        {
                            _checkoutState.State.Basket = await BasketService.UpdateBasketPaymentMethodAsync(
                                _checkoutState.State.Basket.BasketId,
                                card.PaymentInstrumentId,
                                sendCard);
                        }
                        else
                        {
                            _checkoutState.State.Basket = await BasketService
                                .RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, card.PaymentInstrumentId);
                        }

                        // Only cards that were adjusted reduce the delta. A card whose details
                        // cannot be read is removed with an alert and leaves the delta unchanged,
                        // so later cards cover its share.
                        recalculateModel.DeltaAmount -= changeAmount;

                        if (recalculateModel.DeltaAmount <= 0)
                            break;
                    }
                    else
                    {
                        await UserDialogs.AlertAsync(new AlertConfig().SetTitle(Strings.Oops_Client).SetMessage(string.Format(Strings.UnableToApplyGiftCard, card.GiftCardNumber)));
                        _checkoutState.State.Basket = await BasketService
                            .RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, card.PaymentInstrumentId);
                    }
                }
            }
        }

        /// <summary>
        /// The coupon argument is ignored. Removing the perks cell always removes every applied
        /// perk.
        /// </summary>
        private Task RemoveAppliedRewardDollars(CouponItem couponItem)
        {
            return UpdateBasketWithRewardPerksAsync(0);
        }

        private Task ShowRewardsInfoAsync()
        {
            return UserDialogs.AlertAsync(new AlertConfig()
            {
                Title = Strings.RedeemPerksRewards,
                Message = Strings.CheckoutPerksRewardsMessage
            });
        }

        /// <summary>
        /// The amount is the number of perks to add. The count already applied is added to it, so
        /// the list of codes sent has as many codes as perks should end up applied. Example: 2
        /// applied plus 3 requested gives 5. With a ProductSubTotal of 3.50, the limit rounds up to
        /// 4, so 4 codes are sent and a notice is shown. The codes come from the earliest-expiring
        /// perks first.
        /// </summary>
        private Task UpdateBasketWithRewardPerksAsync(int amount)
        {
            return GetFromApi(async () =>
            {
                if (amount > 0)
                {
                    var profile = await RewardsService.GetLoyaltyProfileAsync();

                    var numberOfCoupons = _checkoutState.State.Basket.GetPerksCoupons().Count();
                    amount += numberOfCoupons;

                    var amountAdjustedToSubtotal = false;
                    var subtotal = (int)Math.Ceiling(_checkoutState.State.Basket.ProductSubTotal);
                    if (amount > subtotal)
                    {
                        amountAdjustedToSubtotal = true;
                        amount = subtotal;
                    }

                    var perkCodes = profile.Perks.OrderBy(x => x.Expiration).Take(amount).Select(x => x.Code);
                    _checkoutState.State.Basket = await BasketService.ApplyPerksAsync(perkCodes);

                    // A failure alert does not stop the flow; the refresh below still runs.
                    if (!_checkoutState.State.Basket.PerksWereAdded())
                    {
                        await UserDialogs.AlertAsync(new AlertConfig()
                        {
                            Title = Strings.Oops_Server,
                            Message = Strings.VellatraPerksRewardsFailed,
                        });
                    }

                    if (amountAdjustedToSubtotal)
                    {
                        await UserDialogs.AlertAsync(new AlertConfig()
                        {
                            Title = Strings.Notice,
                            Message = Strings.Your_applied_perks_rewards_were_adjusted
                        });
                    }


                }
                else
                {
                    // An amount of 0 or below removes every perk from the basket.
                    _checkoutState.State.Basket = await BasketService.RemovePerksAsync();
                }

                await RefreshViewAsync();
            }, true, null, HandlePerksException);
        }

        /// <summary>
        /// A HookStatusException that carries a status message is shown to the user and counted as
        /// handled (true). Every other case returns false.
        /// </summary>
        private async Task<bool> HandlePerksException(SALException ex)
        {
            if (ex is HookStatusException hse)
            {
                if (!string.IsNullOrEmpty(hse.Fault?.Arguments?.StatusMessage))
                {
                    await UserDialogs.AlertAsync(new AlertConfig()
                    {
                        Title = Ralmevik.Core.Tools.Strings.Oops_Server,
                        Message = hse.Fault?.Arguments?.StatusMessage
                    });
                    return true;
                }
            }

            return false;
        }

        private Task AddPromoCodeAsync(string code)
        {
            return GetFromApi(async () =>
            {
                // The code is sent as a new coupon item with Applied status, and the returned
                // basket replaces the held one.
                _checkoutState.State.Basket = await BasketService.ApplyCouponCodeAsync(
                    _checkoutState.State.Basket.BasketId,
                    new CouponItem { Code = code, StatusCode = StatusCodeEnum.Applied });

                await RefreshViewAsync();
            },
            true,
            HandleUnauthorized,
            async ex =>
            {
                if (ex is InvalidCouponCodeException invalidCouponCodeException)
                {
                    await UserDialogs.AlertAsync(new AlertConfig()
                    {
                        Title = Strings.Oops_Server,
                        Message = string.Format(Strings.PromocodeNotValid, invalidCouponCodeException.Code)
                    });

                    // Shown: false, so GetFromApi does not retry and report it again.
                    return false;
                }

                return false;
            });
        }

        /// <summary>
        /// Asks for confirmation first; declining does nothing. The removal goes through GetFromApi
        /// with no custom handlers.
        /// </summary>
        private async Task RemovePromoCodeAsync(CouponItem item)
        {
            var confirm = await UserDialogs.ConfirmAsync(new ConfirmConfig
            {
                Title = Strings.RemovePromoCode,
                Message = Strings.RemovePromoCodeMessage,
                OkText = Strings.Remove
            });

            if (confirm)
            {
                await GetFromApi(async () =>
                {
                    _checkoutState.State.Basket = await BasketService.RemoveCouponCodeAsync(_checkoutState.State.Basket.BasketId, item);

                    await RefreshViewAsync();
                });
            }
        }

        private async Task GoToMemberDealsList()
        {
            // The member deals screen receives the current basket and returns whether a reload is
            // needed. Only true drops the basket and refetches.
            var reload = await NavigationService.Navigate<CheckoutMemberDealsListViewModel, Basket, bool>(_checkoutState.State.Basket);
            if (reload)
            {
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
            }
        }

        private async Task GoToAddGiftCard()
        {
            // Same contract as GoToMemberDealsList, for the add gift card screen.
            var reload = await NavigationService.Navigate<AddNewGiftCardViewModel, Basket, bool>(_checkoutState.State.Basket);
            if (reload)
            {
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
            }
        }

        /// <summary>
        /// UserHasPayments is cached in the checkout state and fetched at most once per state, and
        /// only for logged-in users, so for guests it stays null. Users with saved cards, or whose
        /// device can make device payments, go to the saved payment list; everyone else goes
        /// straight to the add-card screen.
        /// </summary>
        private async Task AddPaymentMethodAsync()
        {
            if (SessionProvider.IsUserLoggedIn && !_checkoutState.State.UserHasPayments.HasValue)
            {
                await GetFromApi(async () =>
                {
                    _checkoutState.State.UserHasPayments = (await CustomerService.GetPaymentCardsAsync())?.Data?.Any() == true;
                });
            }

            // The first instrument on the basket is captured before navigating, so the chosen
            // payment can replace it in place.
            var paymentInstrument = _checkoutState.State.Basket.PaymentInstruments?.FirstOrDefault();
            var paymentCard = paymentInstrument?.PaymentCard;
            var currentPaymentInstrumentId = paymentInstrument?.PaymentInstrumentId;

            _skipViewAppearingReload = true;
            SelectedCustomerPaymentInstruments selectedPayment;
            if ((_checkoutState.State.UserHasPayments.HasValue && _checkoutState.State.UserHasPayments.Value) || PlatformService.CanMakeDevicePayments())
            {
                selectedPayment = await NavigationService.Navigate<CheckoutPaymentMethodParameter, SelectedCustomerPaymentInstruments>(typeof(CheckoutPaymentMethodsViewModel),
                    new CheckoutPaymentMethodParameter
                    {
                        PaymentCard = paymentCard,
                        CheckoutStep = CheckoutStep.OrderSummary
                    });
            }
            else
            {
                selectedPayment = await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep, SelectedCustomerPaymentInstruments>(CheckoutStep.OrderSummary);
            }

            // A cancelled picker, or one that returns no instrument, clears the flag and leaves
            // the basket and list untouched.
            if (selectedPayment is null || selectedPayment.PaymentInstrument is null)
            {
                _skipViewAppearingReload = false;
                return;
            }

            var selectedPaymentInstrument = selectedPayment.PaymentInstrument;

            await GetFromApi(async () =>
            {
                // When the payment type changes, for example from card to ApplePay, the old
                // instrument is removed. The id is then set to null so the new payment is created
                // below instead of updated.
                if (_checkoutState.State.SelectedPayment != null && !string.IsNullOrEmpty(currentPaymentInstrumentId) &&
                    _checkoutState.State.SelectedPayment.PaymentMethodId != selectedPaymentInstrument.PaymentMethodId)
                {
                    _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, currentPaymentInstrumentId);
                    currentPaymentInstrumentId = null;
                }

                // A saved card whose CardType is ApplePay is sent with the ApplePay payment method
                // id.
                if (selectedPaymentInstrument.PaymentCard.CardType == CreditCardType.ApplePay)
                    selectedPaymentInstrument.PaymentMethodId = PaymentMethodIdEnum.ApplePay;

                _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromCustomerPaymentInstrument(selectedPaymentInstrument);
                var paymentInstrumentRequest = BasketPaymentInstrumentRequest.FromCustomerPaymentInstrument(selectedPaymentInstrument);

                // A known current instrument is updated in place. Otherwise a new payment
                // instrument is created on the basket.
                if (!string.IsNullOrWhiteSpace(currentPaymentInstrumentId))
                    _checkoutState.State.Basket = await BasketService.UpdateBasketPaymentMethodAsync(_checkoutState.State.Basket.BasketId, currentPaymentInstrumentId, paymentInstrumentRequest);
                else
                    _checkoutState.State.Basket = await BasketService.CreateBasketPaymentMethodAsync(_checkoutState.State.Basket.BasketId, paymentInstrumentRequest);

                await RefreshViewAsync();
            },
            true,
            HandleUnauthorized,
            HandleApiErrorAsync);

            _skipViewAppearingReload = false;
        }

        private async Task AddAddressAsync(CheckoutStep checkoutStep)
        {
            // Billing prefills from the basket billing address. Shipping prefills from the first
            // shipment's address, whatever its delivery method.
            var orderAddress = checkoutStep == CheckoutStep.BillingAddress ? _checkoutState.State.Basket.BillingAddress : _checkoutState.State.Basket.Shipments?.FirstOrDefault()?.ShippingAddress;
            var parameter = new CheckoutAddressParameter
            {
                CheckoutStep = checkoutStep,
                CustomerAddress = orderAddress is null ? null : CustomerAddress.FromOrderAddress(orderAddress),
                PreviousCheckoutStep = CheckoutStep.OrderSummary,
            };

            // UserHasAddresses follows the same once-per-state caching as UserHasPayments. Users
            // with stored addresses get the address list; everyone else gets the add or edit form.
            if (SessionProvider.IsUserLoggedIn && !_checkoutState.State.UserHasAddresses.HasValue)
            {
                await GetFromApi(async () => _checkoutState.State.UserHasAddresses = await this.CustomerHasStoredAddressesAsync());
            }

            _skipViewAppearingReload = true;

            CustomerAddress selectedAddress;
            if (_checkoutState.State.UserHasAddresses.HasValue && _checkoutState.State.UserHasAddresses.Value)
                selectedAddress = await NavigationService.Navigate<CheckoutAddressListViewModel, CheckoutAddressParameter, CustomerAddress>(parameter);
            else
                selectedAddress = await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter, CustomerAddress>(parameter);

            if (selectedAddress is null)
            {
                _skipViewAppearingReload = false;
                return;
            }

            var address = OrderAddress.FromCustomerAddress(selectedAddress);

            await GetFromApi(async () =>
            {
                // The chosen address's Preferred flag is passed on as setAsBilling for shipping
                // updates.
                if (checkoutStep == CheckoutStep.ShippingAddress)
                    await OnShippingAddressSet(address, selectedAddress.Preferred);
                else
                    await OnBillingAddressSet(address);

                await RefreshViewAsync();
            },
            true,
            HandleUnauthorized,
            HandleApiErrorAsync);

            _skipViewAppearingReload = false;
        }

        /// <summary>
        /// Updates the billing address and alerts if the returned basket still reports it as
        /// invalid. It does not refresh; callers rebuild the list afterwards.
        /// </summary>
        private async Task OnBillingAddressSet(OrderAddress address)
        {
            _checkoutState.State.Basket = await BasketService.UpdateBasketBillingAddressAsync(_checkoutState.State.Basket.BasketId, address);
            if (!_checkoutState.State.Basket.HasValidBillingAddress())
                await UserDialogs.AlertAsync(Strings.BillingAddressFlashMessage, Strings.Oops_Server);
        }

        private async Task OnShippingAddressSet(OrderAddress address, bool setAsBilling)
        {
            // Resolves the ship-to-address shipment, or one with a null delivery method. A missing
            // shipment becomes an empty id, which triggers the critical-error path.
            var shipmentId = _checkoutState.State.Basket.Shipments
                                 .FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null)?.ShipmentId
                             ?? string.Empty;

            if (string.IsNullOrEmpty(shipmentId))
            {
                LogMissingShipmentCriticalError(DeliveryMethod.ShipToAddress);
                await ClearAndCloseOnCriticalError();
                return;
            }

            _checkoutState.State.Basket = await BasketService.UpdateBasketShippingAddressAsync(_checkoutState.State.Basket.BasketId, shipmentId, address, setAsBilling);

            // The billing address is copied from the shipping address only when setAsBilling is
            // true and the shipping address came back valid. That takes a second update call.
            if (!_checkoutState.State.Basket.HasValidShippingAddress())
                await UserDialogs.AlertAsync(Strings.ShippingAddressFlashMessage, Strings.Oops_Server);
            else if (setAsBilling)
                await OnBillingAddressSet(address);
        }

        /// <summary>
        /// Selection callback for the shipping methods cell. It updates the method on the
        /// ship-to-address shipment, alerts if the result is not valid, then rebuilds the list.
        /// </summary>
        private Task SelectedShippingMethod(ShippingMethod shippingMethod)
        {
            return GetFromApi(async () =>
            {
                var shipmentId = _checkoutState.State.Basket.Shipments
                                     .FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null)?.ShipmentId
                                 ?? string.Empty;

                if (string.IsNullOrEmpty(shipmentId))
                {
                    LogMissingShipmentCriticalError(DeliveryMethod.ShipToAddress);
                    await ClearAndCloseOnCriticalError();
                    return;
                }

                _checkoutState.State.Basket =
                    await BasketService.UpdateBasketShippingMethodsAsync(_checkoutState.State.Basket.BasketId, shipmentId, shippingMethod);

                if (!_checkoutState.State.Basket.HasValidShippingMethod())
                    await UserDialogs.AlertAsync(Strings.ShippingMethodFlashMessage, Strings.Oops_Server);

                await RefreshViewAsync();

            }, true, null, HandleApiErrorAsync);
        }

        /// <summary>
        /// On a failed CVV check, a reload is raised for the card cell's row so it can show its
        /// validation state. The pickup contact blocks the order only when IsValid returns false. A
        /// null cell gives null, which is not false, so it passes.
        /// </summary>
        private bool CanPlaceOrder()
        {
            if (_orderPaymentMethodCellViewModel != null && !_orderPaymentMethodCellViewModel.ValidateCvv())
            {
                reloadRequest.Raise(new ReloadRowsArgs(new int[] { ListItems.IndexOf(_orderPaymentMethodCellViewModel) }));
                return false;
            }

            if(_checkoutState.State.Basket.HasStorePickupItems())
            {
                if(_contactCellViewModel?.IsValid() == false)
                {
                    UserDialogs.Alert(Ralmevik.Core.Tools.Strings.Please_add_a_valid_order_contact, Ralmevik.Core.Tools.Strings.Oops_Client);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The checks run in order: local validation, restricted items, the email fix-up for
        /// logged-in users, and server basket validity. Only after all of these does GetFromApi
        /// adjust payments, place the order and authorize it.
        /// </summary>
        private async Task DoPlaceOrder()
        {
            if (!CanPlaceOrder())
                return;

            // Any restricted item sends the flow to HandleRestrictedItemsAsync, which always ends
            // by leaving this screen. The order is not placed.
            var restrictedItems = _checkoutState.State.Basket.GetItemIdsForRestrictedProducts();
            if (restrictedItems.Any())
            {
                await HandleRestrictedItemsAsync(restrictedItems);
                return;
            }

            // A logged-in user's basket without a valid email is given the session customer's info
            // before validation.
            if (SessionProvider.IsUserLoggedIn && !_checkoutState.State.Basket.HasValidEmail())
            {
                _checkoutState.State.Basket =
                    await BasketService.UpdateBasketCustomerEmailAsync(
                        _checkoutState.State.Basket.BasketId,
                        CustomerInfo.FromCustomer(SessionProvider.Session.Customer));
            }

            // An invalid basket shows its first flash message, or a generic message when there is
            // none, and the order is not placed.
            if (!_checkoutState.State.Basket.IsValidBasket())
            {
                var flash = _checkoutState.State.Basket.Flash.FirstOrDefault();
                await UserDialogs.AlertAsync(flash?.Message ?? Strings.Something_Went_Wrong, Strings.Oops_Server);
                return;
            }

            await GetFromApi(async () =>
            {
                // Computed once, before any instrument changes, and reused in the authorization
                // loop below.
                var amountNotCoveredByGiftCards = _checkoutState.State.Basket.CalculateAmountNotCoveredByGiftCards();
                // When gift cards cover the full total, the selected card or ApplePay instrument
                // is removed so only gift cards remain. For example, a 50 total paid with 50 in
                // gift cards leaves 0, so the instrument is removed.
                if (amountNotCoveredByGiftCards == 0 && _checkoutState.State.Basket.GiftCardPayments().Any())
                {
                    var instrumentToRemove = _checkoutState.State.Basket.PaymentInstruments.FirstOrDefault(x => x.PaymentMethodId == _checkoutState.State.SelectedPayment.PaymentMethodId);
                    _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, instrumentToRemove.PaymentInstrumentId);
                }
                //order total is zero and we only have a single CC on the order we can delete it and create a CC for 0
                //this is to prevent a 'cent' being charged to their card, authorize can't handle 0 amounts for CC
                else if (_checkoutState.State.Basket.OrderTotal == 0)
                {
                    var instrumentToRemove = _checkoutState.State.Basket.PaymentInstruments.FirstOrDefault(x => x.PaymentMethodId == _checkoutState.State.SelectedPayment.PaymentMethodId);
                    _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, instrumentToRemove.PaymentInstrumentId);
                    _checkoutState.State.Basket = await BasketService.CreateBasketPaymentMethodAsync(_checkoutState.State.Basket.BasketId, new BasketPaymentInstrumentRequest { Amount = 0, PaymentMethodId = PaymentMethodIdEnum.Zero });
                }
                else if (_checkoutState.State.SelectedPayment.PaymentMethodId == PaymentMethodIdEnum.ApplePay)
                {
                    // The view performs device authorization and returns a token. A null token
                    // ends the flow without placing the order.
                    var devicePaymentToken = await _authorizePaymentInPlatform
                        .PerformPlatformAuthorizationAsync();

                    if (devicePaymentToken == null)
                        return;

                    // For device payments the card is cleared and the token is sent instead,
                    // serialized with camel-case property names.
                    _checkoutState.State.SelectedPayment.PaymentCard = null;
                    _checkoutState.State.SelectedPayment.ApplePayToken =
                        JsonConvert.SerializeObject(
                            devicePaymentToken,
                            new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                }
                else
                {
                    // For card payments, the CVV typed into the card cell is copied in just before
                    // the order is placed.
                    _checkoutState.State.SelectedPayment.PaymentCard.SecurityCode =
                        _orderPaymentMethodCellViewModel.SecurityCode;
                }

                var order = await BasketService.PlaceOrderAsync(_checkoutState.State.Basket);
                // Any status other than Created shows an alert, refetches the basket and stays on
                // this screen.
                if (order.Status != OrderStatusEnum.Created)
                {
                    await UserDialogs.AlertAsync(Strings.OrderNotCreated, Ralmevik.Core.Tools.Strings.Oops_Server);
                    _checkoutState.State.Basket = null;
                    await RefreshViewAsync();
                    return;
                }

                // Instruments are authorized in SortOrder. The selected payment is sent with the
                // amount gift cards do not cover; for example, an 80 order with 30 in gift cards
                // authorizes 50. Every other instrument is rebuilt from the order's own data.
                var orderPayments = order.PaymentInstruments.OrderBy(x => x.SortOrder);
                foreach (var instrument in orderPayments)
                {
                    OrderPaymentInstrumentRequest instrumentRequest = null;
                    if (amountNotCoveredByGiftCards > 0 && instrument.PaymentMethodId == _checkoutState.State.SelectedPayment.PaymentMethodId)
                    {
                        _checkoutState.State.SelectedPayment.Amount = amountNotCoveredByGiftCards;
                        instrumentRequest = _checkoutState.State.SelectedPayment;
                    }
                    else
                    {
                        instrumentRequest = OrderPaymentInstrumentRequest.FromOrderPaymentInstrument(instrument);
                    }

                    // The first failed authorization stops the loop. The server basket is deleted,
                    // then created again from the same contents without payment instruments or a
                    // basket id, and the user is sent back to the cart.
                    if (!(await OrderService.AuthorizePaymentAsync(order.Id, instrument.PaymentInstrumentId, instrumentRequest)).PaymentWasAuthorizedForPayment(instrument.PaymentInstrumentId))
                    {
                        // Remove payment instruments from current basket in case user sees cart
                        await UserDialogs.AlertAsync(Strings.We_were_unable_to_process_your_payment__Please_try_again, Strings.Oops_Server);
                        var currentBasket = await BasketService.GetCurrentBasketAsync();
                        if (currentBasket != null)
                        {
                            await BasketService.DeleteBasketAsync(currentBasket.BasketId);
                            currentBasket.PaymentInstruments = null;
                            currentBasket.BasketId = null;
                        }
                        await BasketService.CreateBasketAsync(currentBasket);
                        await NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(CartViewModel)));

                        return;
                    }
                }

                // The analytics label comes from SelectedPayment: apple_pay for ApplePay and
                // credit_card otherwise.
                var method = _checkoutState.State.SelectedPayment.PaymentMethodId == PaymentMethodIdEnum.ApplePay ? "apple_pay" : "credit_card";
                AnalyticsService.TrackEvent(AnalyticsHelper.PurchaseSuccess, new Dictionary<string, string>() { { "action", "Click" }, { "payment_method", method } });
                await NavigationService.Navigate<OrderConfirmationViewModel, Order>(order);
            }, true, null, HandleApiErrorAsync);
        }

        /// <summary>
        /// Shows one dialog per restricted item, titled with the product name. Choosing RemoveItem
        /// removes that item; choosing ChangeAddress keeps it. Either way the method then leaves
        /// through OnBackPressed.
        /// </summary>
        private async Task HandleRestrictedItemsAsync(List<string> restrictedItems)
        {
            foreach (var item in restrictedItems)
            {
                var productItem = _checkoutState.State.Basket.ProductItems.First(x => x.ItemId == item);
                var leaveIt = await UserDialogs.ConfirmAsync(
                    Strings.ItemCantBeShippedMessage,
                    productItem.ProductName,
                    Ralmevik.Core.Tools.Strings.RemoveItem,
                    Ralmevik.Core.Tools.Strings.ChangeAddress);

                if (leaveIt)
                {
                    // The basket returned by the removal is not stored, because this screen is
                    // left right after the loop.
                    await GetFromApi(async () => await BasketService.RemoveItemFromBasketAsync(_checkoutState.State.Basket.BasketId, item));
                }
            }

            await OnBackPressed();
        }

        /// <summary>
        /// A signed-in or guest session pops back to the cart. Without either, this view model is
        /// simply closed.
        /// </summary>
        private Task OnBackPressed()
        {
            return SessionProvider.IsUserLoggedIn || SessionProvider.IsGuestLoggedIn
                ? NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(CartViewModel)))
                : NavigationService.Close(this);
        }

        /// <summary>
        /// When the basket has no valid shipping method and the default method is among the
        /// applicable ones, the default is applied and a refresh runs. It then returns null, and
        /// the caller detects the replaced basket. Otherwise it returns a cell listing the
        /// applicable methods, with the shipment's current method as the selection.
        /// </summary>
        public async Task<ShippingMethodsCellViewModel> GetShippingMethodsCellAsync()
        {
            var shipment = _checkoutState.State.Basket.Shipments.FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null);
            if (shipment == null)
            {
                LogMissingShipmentCriticalError(DeliveryMethod.ShipToAddress);
                await ClearAndCloseOnCriticalError();
                return null;
            }

            var shipmentId = shipment.ShipmentId ?? string.Empty;
            var shippingMethodResult = await BasketService.GetBasketShippingMethodsAsync(_checkoutState.State.Basket.BasketId, shipmentId);

            if (shippingMethodResult.ApplicableShippingMethods.IsNotNullOrEmpty())
            {
                var applicableShippingMethods = shippingMethodResult.ApplicableShippingMethods;
                var defaultShippingMethod =
                    applicableShippingMethods.FirstOrDefault(
                        p => p.Id == shippingMethodResult.DefaultShippingMethodId);

                if (defaultShippingMethod != null && !_checkoutState.State.Basket.HasValidShippingMethod())
                {
                    _checkoutState.State.Basket =
                        await BasketService.UpdateBasketShippingMethodsAsync(_checkoutState.State.Basket.BasketId,
                            shipmentId, defaultShippingMethod);
                    await RefreshViewAsync();
                    return null;
                }

                return new ShippingMethodsCellViewModel(applicableShippingMethods, SelectedShippingMethod,
                    shipment.ShippingMethod);
            }

            return null;
        }

        /// <summary>
        /// Tapping the address cell calls AddAddressAsync with the step given here, which decides
        /// whether billing or shipping is edited.
        /// </summary>
        private OrderSummaryAddressCellViewModel GetAddressCell(OrderAddress address, CheckoutStep checkoutStep)
        {
            return new OrderSummaryAddressCellViewModel(address, checkoutStep, AddAddressAsync);
        }

        /// <summary>
        /// ApplePay gets a fresh cell with no CVV entry and clears the stored card cell. A card
        /// reuses the stored cell while its PaymentCard Equals the instrument's card, which keeps
        /// an entered CVV across refreshes.
        /// </summary>
        private BaseCellViewModel GetPaymentCell(OrderPaymentInstrument instrument)
        {
            if (instrument.PaymentMethodId == PaymentMethodIdEnum.ApplePay)
            {
                _orderPaymentMethodCellViewModel = null;
                return new OrderSummaryApplePayCellViewModel(AddPaymentMethodButtonCommand);
            }

            if (_orderPaymentMethodCellViewModel == null || !_orderPaymentMethodCellViewModel.PaymentCard.Equals(instrument.PaymentCard))
            {
                _orderPaymentMethodCellViewModel = new OrderSummaryPaymentMethodCellViewModel(UserDialogs, instrument.PaymentCard, AddPaymentMethodButtonCommand);
            }

            return _orderPaymentMethodCellViewModel;
        }

        /// <summary>
        /// Records the session flags and ids with the error. A missing session or id is logged as
        /// the text "null".
        /// </summary>
        private void LogCriticalError()
        {
            var properties = new Dictionary<string, string>();
            properties.Add("HasSession", SessionProvider.HasSession.ToString());
            properties.Add("IsLoggedInUser", SessionProvider.IsUserLoggedIn.ToString());
            properties.Add("IsGuestLoggedIn", SessionProvider.IsGuestLoggedIn.ToString());
            properties.Add("BasketId", SessionProvider?.Session?.BasketId ?? "null");
            properties.Add("CustomerId", SessionProvider?.Session?.CustomerId ?? "null");
            Logger.Error(ExceptionTag.App, new BasketNotFoundException("[BKT001] - Unable to find basket during order summary!"), properties);
        }

        /// <summary>
        /// Includes the basket id, customer email and the serialized shipments, so the logged error
        /// shows which shipments were present.
        /// </summary>
        private void LogMissingShipmentCriticalError(DeliveryMethod deliveryMethod)
        {
            var properties = new Dictionary<string, string>();
            properties.Add("BasketId", _checkoutState.State.Basket.BasketId);
            properties.Add("CustomerEmail", _checkoutState.State.Basket.CustomerInfo.Email);
            properties.Add("Shipments", JsonConvert.SerializeObject(_checkoutState.State.Basket.Shipments));

            Logger.Error(ExceptionTag.App, new ShipmentNotFoundException($"Unable to find a valid shipment with {deliveryMethod} Delivery Method"), properties);
        }

        private async Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            // Registered (bearer token) failures are left to the caller. Other auth failures start a guest
            // session again.
            if (arg.AuthType == AuthTypeEnum.Registered)
                return false;

            // IsBusy is cleared before the alert is shown.
            IsBusy = false;

            await UserDialogs.AlertAsync(
                Strings.Something_Went_Wrong,
                Strings.Oops_Client);

            if (_checkoutState.State.Basket == null)
            {
                // close checkout if there is no basket to avoid forcing a login
                await NavigationService.ChangePresentation(new CloseModalPresentationHint());
                return true;
            }

            // Logs in again as a guest and creates a new basket from the held one, then rebuilds
            // the list. If either call throws, the error is logged and false is returned, leaving
            // the failure to GetFromApi.
            try
            {
                await AuthenticationService.LoginGuestAsync();
                _checkoutState.State.Basket =  await BasketService.CreateBasketAsync(_checkoutState.State.Basket);

                await RefreshViewAsync();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Maps known exception types to user alerts and returns true once it has handled one, or
        /// false for anything it does not recognise. A hook status failure shows the server message
        /// and refetches the basket. A missing basket is logged, the basket is cleared and checkout
        /// is closed.
        /// </summary>
        public async Task<bool> HandleApiErrorAsync(Exception ex)
        {
            if (ex is InvalidShippingMethodIdException)
            {
                await UserDialogs.AlertAsync(new AlertConfig() { Title = Strings.Oops_Server, Message = Strings.VerifyShippingMethod });
                return true;
            }

            if ((ex is AddressNotFoundException) ||
                (ex is InvalidShipmentIdException) ||
                (ex is CustomerAddressIdNotApplicableException))
            {
                await UserDialogs.AlertAsync(new AlertConfig() { Title = Strings.Oops_Server, Message = Strings.VerifyShippingAddress });
                return true;
            }

            if ((ex is PaymentInstrumentNotFoundException) ||
                (ex is InvalidPaymentMethodIdException) ||
                (ex is PaymentInstrumentPermanentlyMaskedException))
            {
                await UserDialogs.AlertAsync(new AlertConfig() { Title = Strings.Oops_Server, Message = Strings.PaymentBillingAddressMessage });
                return true;
            }

            if (ex is HookStatusException hse)
            {
                await UserDialogs.AlertAsync(new AlertConfig() { Title = Strings.Oops_Server, Message = hse.Fault.Arguments.StatusMessage });
                _checkoutState.State.Basket = null;
                await RefreshViewAsync();
                return true;
            }

            if(ex is BasketNotFoundException)
            {
                LogCriticalError();

                await ClearAndCloseOnCriticalError();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the basket through BasketService, alerts the user and closes the checkout modal.
        /// Every caller returns right after this call.
        /// </summary>
        private async Task ClearAndCloseOnCriticalError()
        {
            await BasketService.ClearBasketAsync();
            await UserDialogs.AlertAsync(new AlertConfig().SetTitle(Ralmevik.Core.Tools.Strings.Oops_Client).SetMessage(Ralmevik.Core.Tools.Strings.Something_Went_Wrong));
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }
    }
}
