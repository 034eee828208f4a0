/*
 * Runs the checkout sign-in screen. A member can log in through the login cells from the base
 * login view model, or continue as a guest with only an email entry. Initialize places the base
 * login cells between a header and a guest section that holds the email field and a button bound
 * to ContinueAsGuestCommand. The guest path saves the email on the shared checkout basket through
 * the basket service, clears the address and payment flags, and routes onward. A member reaches
 * the same routing through OnLoginComplete. The session in use before a login submit is kept and
 * written back to secure storage if the login fails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutLoginViewModel : BaseLoginViewModel, ICheckoutViewModel
    {
        private IMvxAsyncCommand _continueAsGuestCommand;
        private readonly ISecureStore _secureStore;
        /// <summary>
        /// Session captured just before a login submit and written back under the "Session" key
        /// when that login fails.
        /// </summary>
        private Session _guestSession;
        private EntryCellViewModel _guestEmailEntry;
        /// <summary>
        /// Shared checkout state. Its Basket is replaced by basket service responses and read by
        /// the routing in NavigateToNextScreen.
        /// </summary>
        private readonly IModelState<CheckoutState> _checkoutState;

        /// <summary>
        /// These explicit interface members expose the inherited services through
        /// ICheckoutViewModel without making them public on this class.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        Acr.UserDialogs.IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;

        /// <summary>
        /// Created on first access and then cached, so the guest button cell built in Initialize
        /// and any later caller share one command instance.
        /// </summary>
        public IMvxAsyncCommand ContinueAsGuestCommand => _continueAsGuestCommand ?? (_continueAsGuestCommand = new MvxAsyncCommand(DoContinueAsGuest));

        public CheckoutLoginViewModel(
            IAggregatedServices aggregatesServices,
            ISecureStore secureStore, 
            IModelState<CheckoutState> checkoutState
            ) : base(aggregatesServices)
        {
            ViewTitle = Strings.AccountDetails;
            
            _secureStore = secureStore;
            _checkoutState = checkoutState;
        }

        public override async Task Initialize()
        {
            // The base must initialize first, because its ListItems (the login entry cells) are
            // read below and copied into the rebuilt list.
            await base.Initialize();

            var items = new System.Collections.Generic.List<BaseCellViewModel>();

            if (Settings.ShowResetPasswordPrompt)
            {
                // The prompt cell gets RemovePasswordPromptCell as its callback, so the cell can
                // take itself out of the list.
                PasswordResetPromptCellViewModel = new PasswordResetPromptCellViewModel(RemovePasswordPromptCell);
                items.Add(PasswordResetPromptCellViewModel);
            }
            
            items.Add(new TextHeaderCellViewModel(
                Strings.AlreadyVellatraMemeber,
                17,
                Constants.Colors.Black,
                TextAlignment.LeftAndCenterVertical,
                TextStyleEnum.Semibold
            ));

            // The base login cells go after the member header and before the new-customer section.
            items.AddRange(ListItems);
            items.Add(new CheckoutLoginTitleCellViewModel(Strings.NewCustomer));
            
            // Kept in a field so validation can treat the guest email separately from the login
            // entries.
            _guestEmailEntry = EntryCellViewModel.EmailCell(Strings.Email, Strings.Email_Hint, "EMAIL", $@"{Strings.Email} {Strings.is_invalid}");
            _guestEmailEntry.BackgroundColor = Constants.Colors.White;
            _guestEmailEntry.ContentType = TextContentType.Email;

            items.Add(new CheckoutPlainTextCellViewModel(Strings.GuestEmailExplanation));
            items.Add(_guestEmailEntry);
            items.Add(new ButtonCellViewModel(Strings.Continue_as_Guest, ContinueAsGuestCommand, Tools.Enums.ButtonStyle.Primary));
            
            // Replaces the whole collection, including the cells the base set up.
            ListItems = items.ToObservableCollection();
        }

        /// <summary>
        /// Leaves out the guest email, so an empty or invalid guest field never blocks a member
        /// login submit.
        /// </summary>
        protected override bool GetAllRequiredEntryFieldsAreValid()
        {
            var entriesList = ListItems.OfType<EntryCellViewModel>()
                .Where(p => p.IsRequiredField && p != _guestEmailEntry);
            
            return IsEntryFieldsValid(entriesList);
        }

        private async Task DoContinueAsGuest()
        {
            // Only the guest email is checked here. If it is invalid, the method returns and
            // nothing is sent or navigated.
            if (!IsEntryFieldsValid(new System.Collections.Generic.List<EntryCellViewModel>{
                _guestEmailEntry
            }))
            {
                return;
            }

            var hasValidEmail = true;
            var customerInfo = _checkoutState.State.Basket.CustomerInfo;

            hasValidEmail = _checkoutState.State.Basket.HasValidEmail();
            
            if (!hasValidEmail || !customerInfo.Email.Equals(_guestEmailEntry.Value, StringComparison.InvariantCultureIgnoreCase))
            {
                await GetFromApi(async () =>
                {
                    customerInfo.Email = _guestEmailEntry.Value;
                    // The basket returned by the service replaces the shared basket, and the email
                    // check below reads that new basket.
                    _checkoutState.State.Basket = await BasketService.UpdateBasketCustomerEmailAsync(_checkoutState.State.Basket.BasketId, customerInfo);
                    hasValidEmail = _checkoutState.State.Basket.HasValidEmail();
                    if (!hasValidEmail)
                    {
                        await UserDialogs.AlertAsync(Strings.GuestBasketEmailUpdateFailed, Strings.Oops_Server);
                    }
                });
            }
            
            // A guest has no stored addresses or payment methods, so later checkout steps see both
            // flags as false.
            _checkoutState.State.UserHasAddresses = false;
            _checkoutState.State.UserHasPayments = false;

            await NavigateToNextScreen(true);
        }

        /// <summary>
        /// Routes by basket contents. If any item is not ship-only, the user goes to store pickup.
        /// A guest with a ship-only basket goes straight to adding an address. A member is routed
        /// by whether stored addresses exist.
        /// </summary>
        private async Task NavigateToNextScreen(bool isGuest)
        {
            if (!_checkoutState.State.Basket.HasShipItemsOnly())
            {
                await NavigationService.Navigate<StorePickupViewModel, CheckoutStep>(CheckoutStep.Login);
                // Takes this login screen off the back stack, so going back from the next step
                // skips the login.
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
                return;
            }

            //aready validated, address is required
            if (isGuest)
            {
                await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter { CheckoutStep = CheckoutStep.ShippingAddress, PreviousCheckoutStep = CheckoutStep.Login });
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
                return;
            }
            
            await GetFromApi(async () =>
            {
                // The result is kept on the checkout state for later steps. The .Value read below
                // relies on it having just been set.
                _checkoutState.State.UserHasAddresses = await this.CustomerHasStoredAddressesAsync();
                
                if (_checkoutState.State.UserHasAddresses.Value)
                {
                    await NavigationService.Navigate<CheckoutAddressListViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter { CheckoutStep = CheckoutStep.ShippingAddress, PreviousCheckoutStep = CheckoutStep.Login });
                }
                else
                {
                    await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter { CheckoutStep = CheckoutStep.ShippingAddress, PreviousCheckoutStep = CheckoutStep.Login });
                    await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
                }
            });
        }

        protected override Task DoSubmitAsync()
        {
            // Captures the session before the base submit, so OnUserLoginFailedAsync has the
            // pre-login session to restore.
            _guestSession = SessionProvider.Session;
            return base.DoSubmitAsync();
        }

        protected override Task OnUserLoginFailedAsync()
        {
            return _secureStore.StoreAsync("Session", _guestSession);
        }

        protected override async Task OnLoginComplete(bool basketWasMerged)
        {
            // When the login merged the basket, the user is told the cart changed and this screen
            // closes instead of moving on.
            if (basketWasMerged)
            {
                await UserDialogs.AlertAsync(Strings.ShoppingCartUpdatedMessage, Strings.Shopping_Cart_Updated);
                await NavigationService.Close(this);
                return;
            }
            await NavigateToNextScreen(false);
        }
    }
}
