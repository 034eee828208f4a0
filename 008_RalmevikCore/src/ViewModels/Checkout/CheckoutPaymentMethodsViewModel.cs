/*
 * Shows saved payment methods as a selectable list during checkout and writes the chosen one into
 * the shared checkout basket. Prepare supplies the currently selected card and the step that
 * opened the screen. When that step is OrderSummary, a selection simply closes with the chosen
 * instruments. Otherwise the basket's existing payment instrument is removed, updated or created
 * through the basket service, and then a helper handles the state change and navigation. For a
 * user who is not logged in, a card added on the add-payment screen becomes the selected payment
 * and is returned directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutPaymentMethodsViewModel : PaymentMethodsViewModel, IMvxViewModel<CheckoutPaymentMethodParameter, SelectedCustomerPaymentInstruments>, ICheckoutViewModel
    {
        private PaymentCard _paymentCard;
        /// <summary>
        /// Sent as SelectedGiftCards with every selection. It starts empty.
        /// </summary>
        private List<CustomerPaymentInstrument> _giftCards;
        private CheckoutStep _checkoutStep;
        private CheckoutStep _previousStep;
        private readonly IModelState<CheckoutState> _checkoutState;

        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        Acr.UserDialogs.IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        public override bool HandleSelection => true;
        protected override bool ShowSelection => true;

        /// <summary>
        /// Marks the card that equals the one passed to Prepare. When that card is null, nothing is
        /// marked.
        /// </summary>
        protected override bool IsSelectedPaymentMethod(PaymentCard paymentMethod)
        {
            return _paymentCard?.Equals(paymentMethod) ?? false;
        }

        public CheckoutPaymentMethodsViewModel(IAggregatedServices aggregatesServices, IModelState<CheckoutState> checkoutState) : base(aggregatesServices)
        {
            _giftCards = new List<CustomerPaymentInstrument>();
            _checkoutState = checkoutState;
        }

        public void Prepare(CheckoutPaymentMethodParameter parameters)
        {
            _paymentCard = parameters.PaymentCard;
            _previousStep = parameters.CheckoutStep;
        }
        
        public override async Task AddNewPaymentMethodAsync()
        {
            // For a logged-in user the add screen is opened without a result. Only the other
            // branch waits for the new instrument and returns it.
            if (IsUserLoggedIn)
            {
                await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel>();
            }
            else
            {
                var result = await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, SelectedCustomerPaymentInstruments>();

                // A null result, such as a cancelled add, leaves this screen open and the state
                // unchanged.
                if (result != null)
                {
                    _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromCustomerPaymentInstrument(
                        result.PaymentInstrument);
                    await NavigationService.Close(this, result);
                }
            }
        }

        public override void AddDetailCells(List<BaseCellViewModel> items)
        {
            items.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Medium));

            items.Add(new TextHeaderCellViewModel(
                "Gift Cards, Promos, and Perks Rewards can be redeemed on the Review Order screen",
                17,
                System.Drawing.Color.Black,
                TextAlignment.Center,
                TextStyleEnum.Regular
            ));
        }

        public override async Task ItemSelectedAsync(BaseCellViewModel item)
        {
            switch (item)
            {
                case PaymentMethodCellViewModel paymentMethod:
                    var instruments = new SelectedCustomerPaymentInstruments
                    {
                        PaymentInstrument = paymentMethod.PaymentInstrument,
                        SelectedGiftCards = _giftCards
                    };
                    
                    // When opened from the order summary, the selection goes back to the caller
                    // and the basket is not touched here.
                    if (_previousStep == CheckoutStep.OrderSummary)
                    {
                        await NavigationService.Close(this, instruments);
                        break;
                    }
                    
                    if (instruments == null)
                    {
                        break;
                    }

                    // The basket's first payment instrument, if any, is treated as the one
                    // currently applied.
                    var paymentInstrument = _checkoutState.State.Basket.PaymentInstruments?.FirstOrDefault();
                    var currentPaymentInstrumentId = paymentInstrument?.PaymentInstrumentId;
                    
                    await GetFromApi(async () =>
                    {
                        var customerPayment = instruments.PaymentInstrument;
                        
                        //If we are swapping between Payment Methods, we need to remove the old payment first.
                        if (paymentInstrument != null
                            && !string.IsNullOrEmpty(currentPaymentInstrumentId)
                            && paymentInstrument.PaymentMethodId != customerPayment.PaymentMethodId)
                        {
                            _checkoutState.State.Basket = await BasketService.RemovePaymentMethodAsync(_checkoutState.State.Basket.BasketId, currentPaymentInstrumentId);
                            // Clearing the id sends the request below down the create path,
                            // because the old instrument no longer exists.
                            currentPaymentInstrumentId = null;
                        }

                        // Workaround: cards of unknown type are sent with the credit card payment method id.
                        if (customerPayment.PaymentCard.CardType == CreditCardType.Unknown)
                        {
                            customerPayment.PaymentMethodId = PaymentMethodIdEnum.CreditCard;
                        }

                        // SelectedPayment is set from the card after the method id
                        // swap, so both requests carry the same id.
                        _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromCustomerPaymentInstrument(customerPayment);
                        var paymentMethodRequest = BasketPaymentInstrumentRequest.FromCustomerPaymentInstrument(customerPayment);

                        // An existing id is updated in place, and otherwise a new instrument is
                        // created. For example, a basket card "p1" with the same method id is
                        // updated as "p1". A different method id is removed first and then created
                        // anew.
                        if (!string.IsNullOrWhiteSpace(currentPaymentInstrumentId))
                        {
                            _checkoutState.State.Basket = await BasketService.UpdateBasketPaymentMethodAsync(_checkoutState.State.Basket.BasketId, currentPaymentInstrumentId, paymentMethodRequest);
                        }
                        else
                        {
                            _checkoutState.State.Basket = await BasketService.CreateBasketPaymentMethodAsync(_checkoutState.State.Basket.BasketId, paymentMethodRequest);
                        }

                        await this.HandleBasketStateChangeForPaymentAndNavigateAsync(_checkoutState, SessionProvider.IsUserLoggedIn);
                    }, true, arg => HandleUnauthorized(arg));
                    break;
                default:
                    // Cells other than payment methods get the base class handling.
                    await base.ItemSelectedAsync(item);
                    break;
            }
        }

        /// <summary>
        /// Hands unauthorized errors from the basket calls to the shared checkout helper along with
        /// the checkout state.
        /// </summary>
        private Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            return this.HandleUnauthorizedAsync(_checkoutState, arg);
        }
    }
}
