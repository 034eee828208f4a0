/*
 * A checkout view model that signs the shopper in through the inherited login form. Login puts the
 * given username and password into the base class's email and password entries, then runs the base
 * submit. Once login completes, the view model closes itself. It also exposes the base class's
 * services through ICheckoutViewModel.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class SubscriptionLoginViewModel : BaseLoginViewModel,
        IMvxViewModel<Basket>, ICheckoutViewModel
    {
        private Basket? _basket;

        public SubscriptionLoginViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
        }

        /// <summary>
        /// Awaits DoLogic, so a caller sees completion only after the submitted login has finished.
        /// </summary>
        protected async Task Login(string username, string password, string accountGuid)
        {
            await DoLogic(username, password, accountGuid);
        }


        /// <summary>
        /// Signs in with the credentials given, through the shared login form.
        /// </summary>
        private Task DoLogic(string username, string password, string accountGuid)
        {
            // Both entries are filled before DoSubmitAsync is called, since that call takes no
            // credentials of its own.
            EmailEntry.Value = username;
            PasswordEntry.Value = password;
            return DoSubmitAsync();
        }

        /// <summary>
        /// Signed in: the subscription screen that asked for it carries on.
        /// </summary>
        protected override Task OnLoginComplete(bool basketWasMerged)
        {
            // basketWasMerged is not consulted here, so every completed login closes this view
            // model in the same way.
            return NavigationService.Close(this);
        }

        public IMvxAsyncCommand CreateAccountCommand { get; } = default!;

        public void Prepare(Basket parameter)
        {
        }

        // Explicit implementation of ICheckoutViewModel to avoid ambiguities.
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        /// <summary>
        /// Each of these members forwards the base-class property of the same name, so the
        /// interface and the class return the same service objects.
        /// </summary>
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        Acr.UserDialogs.IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;
       
    }
}
