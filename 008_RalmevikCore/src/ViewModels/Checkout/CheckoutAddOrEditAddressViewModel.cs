/*
 * Runs the add-or-edit address form inside checkout for either the shipping or the billing step.
 * Prepare stores the current step, the step that opened the screen and any address being edited,
 * and Initialize can prefill a guest's name and phone from the basket's store pickup contact. On
 * save, a guest's input is validated and then either handed back to the opening screen or written
 * to the basket. A signed-in user's input goes through the base save, and OnAddressUpdatedOrSaved
 * then takes that same route. Writing to the basket updates the shared checkout state before
 * moving on to payment or the order summary.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutAddOrEditAddressViewModel : BaseAddOrEditAddressViewModel<CheckoutAddressParameter>, ICheckoutViewModel
    {
        private CustomerAddress _address;
        private readonly IModelState<CheckoutState> _checkoutState;
        private CheckoutStep _previousStep;
        private CheckoutStep _checkoutStep;

        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;

        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;

        IBasketService ICheckoutViewModel.BasketService => BasketService;

        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;

        ILogger ICheckoutViewModel.Logger => Logger;

        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        /// <summary>
        /// Hands the base class the address passed in through Prepare, or null when the screen was
        /// opened to add a new one.
        /// </summary>
        protected override CustomerAddress customerAddress
        {
            get { return _address ?? null; }
        }

        /// <summary>
        /// Checkout never offers deletion, whatever the base screen supports.
        /// </summary>
        public override bool CanDeleteAddress => false;

        /// <summary>
        /// For guests this mirrors the preferred toggle, or false when there is no such cell. For
        /// signed-in users it is always false.
        /// </summary>
        public override bool GetIsPreferred
        {
            get
            {
                if (!SessionProvider.IsUserLoggedIn)
                {
                    return preferredCell?.Enabled ?? false;
                }
                else
                {
                    return false;
                }
            }
        }

        public CheckoutAddOrEditAddressViewModel(IAggregatedServices services, IModelState<CheckoutState> checkoutState) : base(services)
        {
            _checkoutState = checkoutState;
        }

        /// <summary>
        /// The fields are set before SetViewTitle because the title depends on _checkoutStep.
        /// </summary>
        public override void Prepare(CheckoutAddressParameter parameter)
        {
            _checkoutStep = parameter.CheckoutStep;
            _previousStep = parameter.PreviousCheckoutStep;
            _address = parameter.CustomerAddress;

            SetViewTitle();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Only a guest on the shipping step gets the prefill. If the basket has no store
            // pickup contact, the entries keep whatever the base initialization gave them.
            if (_checkoutStep == CheckoutStep.ShippingAddress && !SessionProvider.IsUserLoggedIn)
            {
                Contact contactShippingAddress = _checkoutState.State.Basket.GetStorePickupContact();
                if (contactShippingAddress == null)
                {
                    return;
                }

                firstNameEntry.Value = contactShippingAddress.FirstName;
                lastNameEntry.Value = contactShippingAddress.LastName;
                phoneNumberEntry.Value = contactShippingAddress.Phone;
            }
        }

        protected override void SetViewTitle()
        {
            if (_checkoutStep == CheckoutStep.BillingAddress)
            {
                ViewTitle = Strings.AddBillingAddress;
            }
            else
            {
                ViewTitle = Strings.AddShippingAddress;
            }
        }

        /// <summary>
        /// Only the shipping step gets the set-as-billing toggle; every other step returns null.
        /// HandleBasketAddressUpdateAndNavigate later reads the first toggle cell in ListItems as
        /// this choice.
        /// </summary>
        protected override ToggleCellViewModel GetToggleCellViewModel()
        {
            if (_checkoutStep == CheckoutStep.ShippingAddress)
                return new ToggleCellViewModel(Strings.Set_as_Billing_Address, Strings.Set_this_as_the_billing_address_for_this_purchase, true);

            return null;
        }

        /// <summary>
        /// The address is read before validation. If any required or optional field is invalid, the
        /// method returns a completed task and nothing is saved or navigated. Guests record an add
        /// or edit analytics event and skip the base save entirely.
        /// </summary>
        protected override Task DoSave()
        {
            var address = GetEnteredAddress();

            if (GetAllRequiredEntryFieldsAreValid() && GetAllOptionalEntryFieldsAreValid())
            {
                if (!SessionProvider.IsUserLoggedIn)
                {
                    TrackEvent("Click", isEdit ? Tools.Helpers.AnalyticsHelper.EditAddressEvet : Tools.Helpers.AnalyticsHelper.AddAddressEvent);

                    // When the screen was opened from the order summary, the address is returned
                    // to the caller and the basket is left untouched.
                    if (_previousStep == Tools.Enums.CheckoutStep.OrderSummary)
                    {
                        return NavigationService.Close<CustomerAddress>(this, address);
                    }
                    else
                    {
                        return HandleBasketAddressUpdateAndNavigate(address);
                    }
                }
                else
                {
                    return base.DoSave();
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Takes the same route as a guest save: close back to the order summary, or update the
        /// basket and continue.
        /// </summary>
        public override Task OnAddressUpdatedOrSaved(CustomerAddress address)
        {
            if (_previousStep == Tools.Enums.CheckoutStep.OrderSummary)
            {
                return NavigationService.Close<CustomerAddress>(this, address);
            }
            else
            {
                return HandleBasketAddressUpdateAndNavigate(address);
            }
        }

        private async Task HandleBasketAddressUpdateAndNavigate(CustomerAddress address)
        {
            // If there is no toggle cell, as on the billing step, setAsBilling is false.
            ToggleCellViewModel setAsBillingCell = ListItems.OfType<ToggleCellViewModel>()?.FirstOrDefault();
            bool setAsBilling = setAsBillingCell?.Enabled ?? false;

            // The basket and checkout state are updated inside the API wrapper before any
            // navigation, so the next screen reads the updated basket. Unauthorized errors and
            // other API errors go to the two checkout handlers below.
            await this.GetFromApi(

                async () =>
                {
                    await this.HandleBasketStateForAddressChangeAsync(_checkoutState, address, _checkoutStep, setAsBilling);

                    if (!SessionProvider.IsUserLoggedIn)
                    {
                        // A guest on the shipping step goes straight to adding a payment method,
                        // passing the current step. Any other step goes to the order summary.
                        if (_checkoutStep == Tools.Enums.CheckoutStep.ShippingAddress)
                        {
                            await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep>(_checkoutStep);
                        }
                        else
                        {
                            await NavigationService.Navigate<OrderSummaryViewModel>();
                        }
                    }
                    else
                    {
                        await ContinueCheckoutForUser();
                    }
                },

                true,
                HandleUnauthorized,
                HandleApiErrorAsync
            );
        }

        /// <summary>
        /// UserHasPayments is cached in the shared checkout state and is computed only while it is
        /// null. It is true if the customer has stored payments or the platform can make device
        /// payments. When true, the payment list opens with the first basket instrument that is
        /// neither Android Pay nor Apple Pay as the preselected card.
        /// </summary>
        private async Task NavigateUserPayment()
        {
            if (_checkoutState.State.UserHasPayments == null)
            {
                _checkoutState.State.UserHasPayments = await this.CustomerHasStoredPaymentsAsync() || PlatformService.CanMakeDevicePayments();
            }

            if (_checkoutState.State.UserHasPayments.Value)
            {
                var selectedPayment = _checkoutState.State.Basket.PaymentInstruments?.FirstOrDefault(x => x.PaymentMethodId != Ralmevik.DTO.Enums.PaymentMethodIdEnum.AndroidPay && x.PaymentMethodId != Ralmevik.DTO.Enums.PaymentMethodIdEnum.ApplePay);

                await NavigationService.Navigate<CheckoutPaymentMethodsViewModel, CheckoutPaymentMethodParameter>(new CheckoutPaymentMethodParameter {PaymentCard = selectedPayment?.PaymentCard, CheckoutStep = _checkoutStep});
            }
            else
            {
                await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep>(_checkoutStep);
            }
        }

        /// <summary>
        /// Signed-in users continue to payment after the shipping step and to the order summary
        /// after the billing step.
        /// </summary>
        private Task ContinueCheckoutForUser()
        {
            if (_checkoutStep == CheckoutStep.ShippingAddress)
            {
                return NavigateUserPayment();
            }
            else
            {
                return NavigationService.Navigate<OrderSummaryViewModel>();
            }
        }

        private Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            return this.HandleUnauthorizedAsync(_checkoutState, arg);
        }

        private Task<bool> HandleApiErrorAsync(System.Exception ex)
        {
            return this.HandleCheckoutApiErrorAsync(ex);
        }

        /// <summary>
        /// Copies the preferred toggle into the address, false when there is no toggle, before the
        /// base closes with it. The caller therefore receives the flag on the same object.
        /// </summary>
        protected override Task CloseScreenAsync(CustomerAddress address)
        {
            address.Preferred = preferredCell?.Enabled ?? false;
            return base.CloseScreenAsync(address);
        }
    }
}
