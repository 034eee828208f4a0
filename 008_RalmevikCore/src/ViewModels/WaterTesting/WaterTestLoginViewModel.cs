/*
 * Sign-in step of the water test flow, built on BaseLoginViewModel's list. It adds an intro cell,
 * placed after a password-reset prompt when one is shown, and a button to continue as a guest.
 * After sign-in it loads the default pool profile into the shared WaterTestState. It then opens
 * the summary when a profile exists, or profile creation otherwise, and removes itself from the
 * back stack.
 */
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using Strings = Ralmevik.Core.Tools.Strings;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestLoginViewModel : BaseLoginViewModel
    {
        private readonly IModelState<WaterTestState> _waterState;

        public WaterTestLoginViewModel(
            IAggregatedServices aggregatesServices,
            IModelState<WaterTestState> waterState) : base(aggregatesServices)
        {
            _waterState = waterState;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var signInCell = new PlainTextCellViewModel(Strings.Have_an_account_with_a_pool_profile_) 
            {
                BackgroundColor = Colors.White,
                Alignment = TextAlignment.Center
            };

            // With the reset prompt shown, the prompt takes index 0 and the intro cell index 1.
            // Either way, the intro comes before the base list's items and the guest cell goes
            // last.
            if (Settings.ShowResetPasswordPrompt)
            {
                PasswordResetPromptCellViewModel = new PasswordResetPromptCellViewModel(RemovePasswordPromptCell);
                ListItems.Insert(0, PasswordResetPromptCellViewModel);
                ListItems.Insert(1, signInCell);
            }
            else
            {
                ListItems.Insert(0, signInCell);
            }

            var guestCell = new MessageButtonCellViewModel(
                                Strings.Continue_as_Guest,
                                Strings.Or_continue_as_a_guest_and_fill_in_your_pool_details_,
                                true,
                                new MvxAsyncCommand(ContinueAsAGuestAsync))
            {
                BackgroundColor = Colors.LightGrayBackgroundColor
            };
            ListItems.Add(guestCell);
        }

        protected override async Task<bool> OnAuthenticationSuccess()
        {
            // If the base reports failure, the method returns before any profile is loaded.
            var userDataDownloadCompete = await base.OnAuthenticationSuccess();
            if (!userDataDownloadCompete) { return false; }
            // Reset so the method returns true only when the GetFromApi body runs to its end.
            userDataDownloadCompete = false;
            
            await GetFromApi(
            async () =>
            {
                var waterTest = _waterState.State;
                // Can be null when there is no default profile; OnLoginComplete then routes to
                // profile creation.
                waterTest.PoolProfile = await HomeService.GetDefaultPoolProfileAsync();
                userDataDownloadCompete = true;
            }, true);

            return userDataDownloadCompete;
        }

        protected override async Task OnLoginComplete(bool basketWasMerged)
        {
            if (_waterState.State.PoolProfile != null)
            {
                await NavigationService.Navigate<WaterTestSummaryViewModel, NavigationContext>(NavigationContext.WaterTestInput);
            }
            else
            {
                await NavigationService.Navigate<WaterTestingCreatePoolProfileViewModel>();
            }

            // The next screen is opened first, and only then is this view model removed from the
            // back stack.
            await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
        }

        /// <summary>
        /// Guests skip sign-in and go straight to entering pool details.
        /// </summary>
        private Task ContinueAsAGuestAsync()
        {
            return NavigationService.Navigate<WaterTestingCreatePoolProfileViewModel>();
        }
    }
}
