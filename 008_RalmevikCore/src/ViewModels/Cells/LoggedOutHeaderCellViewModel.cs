/*
 * Header cell for signed-out users. It has a white background, a header text from the caller,
 * fixed subheader and button texts, and two commands that navigate to login or to account
 * creation.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class LoggedOutHeaderCellViewModel : BaseCellViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private IMvxAsyncCommand _signInCommand;
        private IMvxAsyncCommand _createAccountCommand;
        private string _headerText;
        
        /// <summary>
        /// Commands are created on first read and then reused.
        /// </summary>
        public IMvxAsyncCommand SignInCommand => _signInCommand ??= new MvxAsyncCommand(DoSignIn);
        public IMvxAsyncCommand CreateAccountCommand => _createAccountCommand ??= new MvxAsyncCommand(DoCreateAccount);
        public string LoginButtonText => Strings.Sign_In;
        public string CreateAccountButtonText => Strings.Create_Account;
        /// <summary>
        /// Only the header text is stored and raises change notification; the other texts are read
        /// from Strings each time they are accessed.
        /// </summary>
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }
        public string SubheaderText => Strings.Get_Perks_rewards_and_Member_Deals;

        public LoggedOutHeaderCellViewModel(
            IMvxNavigationService navigationService, string headerText)
        {
            BackgroundColor = Colors.White;
            _navigationService = navigationService;
            HeaderText = headerText;
        }

        /// <summary>
        /// Both handlers return the navigation task so the async command can await it.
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
