/*
 * Sign-in screen built on the shared login base. It adds a create-account link and an optional
 * password-reset prompt at the top of the list. After successful authentication it also loads home
 * page data before reporting success, and it closes itself once login completes.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels
{
    public class LoginViewModel : BaseLoginViewModel
    {
        private IMvxAsyncCommand _createAccountCommand;

        public IMvxAsyncCommand CreateAccountCommand => _createAccountCommand ??
                                                        (_createAccountCommand = new MvxAsyncCommand(DoCreateAccountAsync));

        public string NewToRalmevikText => Strings.New_to_Ralmevik_Pool_Supplies;

        public string CreateAccountButtonText => Strings.Create_Account;

        public LoginViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Sign_In;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The prompt cell goes in at index 0 so it appears above every other list item.
            if (Settings.ShowResetPasswordPrompt)
            {
                PasswordResetPromptCellViewModel = new PasswordResetPromptCellViewModel(RemovePasswordPromptCell);
                ListItems.Insert(0, PasswordResetPromptCellViewModel);
            }
        }

        private Task DoCreateAccountAsync()
        {
            return NavigationService.Navigate(typeof(CreateAccountViewModel));
        }

        protected override async Task<bool> OnAuthenticationSuccess()
        {
            var userDataDownloadCompete = await base.OnAuthenticationSuccess();

            if (userDataDownloadCompete == false)
            {
                return false;
            }
            
            // Reset so the result is true only if the home page call inside GetFromApi finishes.
            // An error caught there leaves it false, unless a retry the user accepts succeeds.
            userDataDownloadCompete = false;

            await GetFromApi(async () =>
            {
                await HomeService.GetHomePageDataAsync(true);
                userDataDownloadCompete = true;
            });

            return userDataDownloadCompete;
        }
        
        public Task Close()
        {
            return NavigationService.Close(this);
        }

        /// <summary>
        /// Closes whether or not the basket was merged.
        /// </summary>
        protected override Task OnLoginComplete(bool basketWasMerged)
        {
            return Close();
        }
    }
}
