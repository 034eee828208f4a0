/*
 * Lists the customer's saved addresses for the checkout shipping or billing step and marks the one
 * matching the address passed in. Picking an address closes back to the order summary when that
 * screen opened the list. Otherwise it writes the address to the basket, fills the cached
 * has-payments flag, and moves to payment or the order summary. Adding or editing opens
 * CheckoutAddOrEditAddressViewModel and acts on the address it returns, with null meaning nothing
 * happens.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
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
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutAddressListViewModel : AddressListViewModel, IMvxViewModel<CheckoutAddressParameter, CustomerAddress>, ICheckoutViewModel
    {
        private CustomerAddress _customerAddress;
        private CheckoutStep _checkoutStep;
        private CheckoutStep _previousStep;
        private readonly IModelState<CheckoutState> _checkoutState;

        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;

        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;

        IBasketService ICheckoutViewModel.BasketService => BasketService;

        IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;

        ILogger ICheckoutViewModel.Logger => Logger;

        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        protected override bool ShowSelection => true;

        /// <summary>
        /// A row is selected only when an address was passed in and its full address,
        /// city-state-zip text and full name each equal the row's. A null field on the passed-in
        /// address never matches.
        /// </summary>
        protected override bool IsSelectedAddress(CustomerAddress customerAddress)
        {
            return _customerAddress != null
                   && _customerAddress.FullAddress?.Equals(customerAddress.FullAddress) == true
                   && _customerAddress.CityStateZipString?.Equals(customerAddress.CityStateZipString) == true
                   && _customerAddress.FullName?.Equals(customerAddress.FullName) == true;
        }

        public CheckoutAddressListViewModel(IAggregatedServices aggregatesServices, IModelState<CheckoutState> checkoutState) : base(aggregatesServices)
        {
            _checkoutState = checkoutState;
        }

        protected override void SetViewTitle()
        {
            if (_checkoutStep == CheckoutStep.BillingAddress)
            {
                ViewTitle = Strings.BillingAddress;
            }
            else
            {
                ViewTitle = Strings.ShippingAddress;
            }
        }

        /// <summary>
        /// Prepare only stores the values; the title depends on _checkoutStep, so it must be set
        /// before SetViewTitle runs.
        /// </summary>
        public void Prepare(CheckoutAddressParameter parameter)
        {
            _checkoutStep = parameter.CheckoutStep;
            _previousStep = parameter.PreviousCheckoutStep;
            _customerAddress = parameter.CustomerAddress;
        }

        /// <summary>
        /// Tapping an address row selects it. Other cell types keep the base behaviour.
        /// </summary>
        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is AddressCellViewModel addressVm)
            {
                return Navigate(addressVm.Address);
            }
            else
            {
                return base.ItemSelectedAsync(item);
            }
        }

        /// <summary>
        /// Relies on UserHasPayments already having a value; Navigate fills it before calling here.
        /// Unlike the edit screen, no preselected card is passed.
        /// </summary>
        private Task NavigatePayment()
        {
            if (_checkoutState.State.UserHasPayments.Value)
            {
                return NavigationService.Navigate<CheckoutPaymentMethodsViewModel, CheckoutPaymentMethodParameter>(new CheckoutPaymentMethodParameter { CheckoutStep = _checkoutStep });
            }
            else
            {
                return NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep>(_checkoutStep);
            }
        }

        /// <summary>
        /// When setAsBilling is true, HandleBasketStateForAddressChangeAsync receives it alongside
        /// the current step. After the basket update, the shipping step goes to payment and the
        /// billing step goes to the order summary.
        /// </summary>
        private Task Navigate(CustomerAddress address, bool setAsBilling = false)
        {
            if (_previousStep == Tools.Enums.CheckoutStep.OrderSummary)
            {
                return NavigationService.Close<CustomerAddress>(this, address);
            }

            return
                GetFromApi(async () =>
                {
                    await this.HandleBasketStateForAddressChangeAsync(_checkoutState, address, _checkoutStep, setAsBilling);

                    if (_checkoutState.State.UserHasPayments == null)
                    {
                        _checkoutState.State.UserHasPayments = await this.CustomerHasStoredPaymentsAsync() || PlatformService.CanMakeDevicePayments();
                    }

                    if (_checkoutStep == CheckoutStep.ShippingAddress)
                    {
                        await NavigatePayment();
                    }
                    else
                    {
                        await NavigationService.Navigate<OrderSummaryViewModel>();
                    }
                },

                    true,
                    HandleUnauthorized,
                    HandleApiErrorAsync);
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
        /// The edit screen is opened without PreviousCheckoutStep, so a signed-in save there
        /// updates the basket and moves on by itself. The returned address is then applied again
        /// here.
        /// </summary>
        public override async Task EditAddressAsync(CustomerAddress customerAddress)
        {
            // A null result, from a cancelled edit, does nothing. A non-preferred address goes to
            // Navigate with setAsBilling false. A preferred one either closes the list when opened
            // from the order summary or goes to Navigate with setAsBilling true. For example,
            // Preferred true with _previousStep OrderSummary closes and hands the address back.
            var parameter = new CheckoutAddressParameter { CheckoutStep = _checkoutStep, CustomerAddress = customerAddress };
            var address = await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter, CustomerAddress>(parameter);

            if (address != null && !address.Preferred)
            {
                await Navigate(address, address.Preferred);
            }

            if (address?.Preferred ?? false)
            {
                if (_previousStep == CheckoutStep.OrderSummary)
                {
                    await NavigationService.Close<CustomerAddress>(this, address);
                }
                else
                {
                    await Navigate(address, address.Preferred);
                }
            }
        }

        /// <summary>
        /// A newly added address closes the list and is handed to its caller without a basket
        /// update here. A null result leaves the list open.
        /// </summary>
        public override async Task DoAddNewAddress()
        {
            var parameter = new CheckoutAddressParameter { CheckoutStep = _checkoutStep };
            var address = await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter, CustomerAddress>(parameter);

            if (address != null)
            {
                await NavigationService.Close<CustomerAddress>(this, address);
            }
        }

        /// <summary>
        /// Assigned from outside this class. ViewDestroy cancels it when the view is finishing and
        /// the task is still pending, so anything awaiting it sees cancellation rather than
        /// waiting.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null &&
                !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }
    }
}
