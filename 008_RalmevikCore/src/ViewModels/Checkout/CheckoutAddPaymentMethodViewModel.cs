/*
 * Adds a payment method during checkout and attaches it to the basket. Prepare records the step
 * that opened the screen. CloseViewModel then either returns the result straight to the order
 * summary or creates or replaces the basket's payment instrument through the basket service. It
 * stores the new basket and selected payment in the shared checkout state and hands on to the
 * shared payment-and-navigate step.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutAddPaymentMethodViewModel : AddPaymentMethodViewModel, IMvxViewModel<CheckoutStep, SelectedCustomerPaymentInstruments>, ICheckoutViewModel
    {
        private CheckoutStep _previousStep;
        private readonly IModelState<CheckoutState> _checkoutState;

        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;

        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;

        IBasketService ICheckoutViewModel.BasketService => BasketService;

        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;

        ILogger ICheckoutViewModel.Logger => Logger;

        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        public CheckoutAddPaymentMethodViewModel(IAggregatedServices aggregatesServices, IModelState<CheckoutState> checkoutState) : base(aggregatesServices)
        {
            _checkoutState = checkoutState;
        }

        /// <summary>
        /// From the order summary the result, even a null one, is simply handed back. On any other
        /// path a null result ends the method without touching the basket.
        /// </summary>
        public override async Task CloseViewModel(SelectedCustomerPaymentInstruments result)
        {
            if (_previousStep == Tools.Enums.CheckoutStep.OrderSummary)
            {
                await NavigationService.Close<SelectedCustomerPaymentInstruments>(this, result);
            }
            else
            {
                if (result == null)
                {
                    return;
                }

                // The basket and the id of its first instrument are captured before the API call.
                // Later steps may replace both.
                Basket checkoutBasket = _checkoutState.State.Basket;
                OrderPaymentInstrument paymentInstrument = checkoutBasket.PaymentInstruments?.FirstOrDefault();
                string currentPaymentInstrumentId = paymentInstrument?.PaymentInstrumentId;

                await GetFromApi(async () =>
                {
                    var customerPayment = result.PaymentInstrument;

                    // If a payment was already selected and its method id differs from the new
                    // one, the existing basket instrument is removed. Its id is then cleared so a
                    // new instrument is created below. This comparison uses the method id before
                    // the Amex rewrite that follows.
                    if (_checkoutState.State.SelectedPayment != null
                        && !string.IsNullOrEmpty(currentPaymentInstrumentId)
                        && _checkoutState.State.SelectedPayment.PaymentMethodId != customerPayment.PaymentMethodId)
                    {
                        checkoutBasket = await BasketService.RemovePaymentMethodAsync(checkoutBasket.BasketId, currentPaymentInstrumentId);

                        currentPaymentInstrumentId = null;
                    }

                    // Amex cards are sent with the credit card payment method id. This mutates
                    // the result's instrument before both request objects are built from it.
                    if (customerPayment.PaymentCard.CardType == Ralmevik.DTO.Enums.CreditCardType.Amex)
                        customerPayment.PaymentMethodId = Ralmevik.DTO.Enums.PaymentMethodIdEnum.CreditCard;

                    _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromCustomerPaymentInstrument(customerPayment);
                    BasketPaymentInstrumentRequest basketPayment = BasketPaymentInstrumentRequest.FromCustomerPaymentInstrument(customerPayment);
                    // A non-blank instrument id means an existing instrument is updated in place.
                    // Otherwise a new one is created on the basket.
                    if (!string.IsNullOrWhiteSpace(currentPaymentInstrumentId))
                    {
                        checkoutBasket = await BasketService.UpdateBasketPaymentMethodAsync(checkoutBasket.BasketId, currentPaymentInstrumentId, basketPayment);
                    }
                    else
                    {
                        checkoutBasket = await BasketService.CreateBasketPaymentMethodAsync(checkoutBasket.BasketId, basketPayment);
                    }

                    // The basket returned by the last service call becomes the shared basket
                    // before the navigation step reads it.
                    _checkoutState.State.Basket = checkoutBasket;

                    await this.HandleBasketStateChangeForPaymentAndNavigateAsync(_checkoutState, SessionProvider.IsUserLoggedIn);
                },

                true,
                    HandleUnauthorized);
            }
        }

        private Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            return this.HandleUnauthorizedAsync(_checkoutState, arg);
        }

        /// <summary>
        /// The parameter is the step of the screen that navigated here, not this screen's own step.
        /// For example, the address screens pass their current step, such as ShippingAddress. That
        /// is not OrderSummary, so CloseViewModel takes the basket-update path.
        /// </summary>
        public void Prepare(CheckoutStep parameter)
        {
            _previousStep = parameter;
        }
    }
}
