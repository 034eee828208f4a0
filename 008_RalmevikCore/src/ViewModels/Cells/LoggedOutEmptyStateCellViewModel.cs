/*
 * An empty-state cell for signed-out users. On top of the base title, subtitle and image, it shows
 * both buttons: the main one navigates to account creation and the secondary one to login, through
 * the injected navigation service.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class LoggedOutEmptyStateCellViewModel : EmptyStateCellViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public LoggedOutEmptyStateCellViewModel(
            IMvxNavigationService navigationService, string title, string subtitle, string imageSource)
            : base(title, subtitle, imageSource)
        {
            _navigationService = navigationService;
            
            // Each button is made visible and given a command and a text. The commands are built
            // here once rather than on first read.
            IsActionButtonVisible = true;
            ActionButtonCommand = new MvxAsyncCommand(DoCreateAccount);
            ActionButtonText = Strings.Create_Account;
            
            IsSecondaryButtonVisible = true;
            SecondaryButtonCommand = new MvxAsyncCommand(DoLogin);
            SecondaryButtonText = Strings.Already_have_an_account__Sign_In;
        }
        
        private Task DoLogin()
        {
            return _navigationService.Navigate<LoginViewModel>();
        }

        private Task DoCreateAccount()
        {
            return _navigationService.Navigate<CreateAccountViewModel>();
        }
    }
}
