/*
 * Backs the home-screen card shown to guests. Its title and button texts are fixed, its
 * description comes from the caller, and its two buttons navigate to the login or the
 * account-creation screen through the injected navigation service.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HomeGuestCellViewModel : BaseCellViewModel
    {
        private MvxAsyncCommand _signInCommand;
        private MvxAsyncCommand _createAccountCommand;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Each command is created on first read and reused afterwards, so repeated reads by
        /// bindings get the same instance.
        /// </summary>
        public MvxAsyncCommand SignInCommand => _signInCommand ??= new MvxAsyncCommand(DoSignIn);
        public MvxAsyncCommand CreateAccountCommand => _createAccountCommand ??= new MvxAsyncCommand(DoCreateAccount);

        public ButtonStyle SignInButtonStyle => ButtonStyle.Primary;
        public ButtonStyle CreateButtonStyle => ButtonStyle.Secondary;
        public string SignUpButtonTitle => Strings.Sign_In;
        public string CreateAccountButtonTitle => Strings.Create_Account;
        public string CardTitle => Strings.LoginNow;
        public string CardDescription { get; set; }

        public HomeGuestCellViewModel(string cardDescription, IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
            CardDescription = cardDescription;
        }

        /// <summary>
        /// Returns the navigation task so the async command can await it.
        /// </summary>
        private Task DoSignIn()
        {
            return _navigationService.Navigate<LoginViewModel>();
        }

        private Task DoCreateAccount()
        {
            return _navigationService.Navigate<CreateAccountViewModel>();
        }
    }
}
