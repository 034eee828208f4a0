/*
 * Extends the base login screen for the SpinLite water test with a create-account button and its
 * own routing after login. The create-account path waits for a Customer result from the account
 * screen. A completed login fetches the pool profiles and opens profile creation, Bluetooth
 * onboarding or the water test, checked in that order.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools;
using Strings = Ralmevik.Core.Tools.Strings;
using MvvmCross.Commands;

using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class SpinLiteWaterTestLoginViewModel : BaseLoginViewModel
    {
        public SpinLiteWaterTestLoginViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var createAccountButton =
                new MessageButtonCellViewModel(Strings.Create_Account,
                    Strings.New_to_Ralmevik_Pool_Supplies, true, new MvxAsyncCommand(DoCreateAccountAsync));

            // Appended after base Initialize, so the button follows whatever cells base
            // initialization added.
            ListItems.Add(createAccountButton);
        }

        private async Task DoCreateAccountAsync()
        {
            // A null result leaves the login screen on the back stack; a returned customer means
            // the account screen has already routed onward, so this screen is removed.
            var customer = await NavigationService.Navigate<Ralmevik.DTO.Salesforce.Customer>(typeof(SpinLiteWaterTestCreateAccountViewModel));

            // Remove LoginViewModel from back stack only if account was successfully created
            if (customer != null)
            {
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
            }
        }

		protected override Task OnLoginComplete(bool basketWasMerged)
		{
			// The basket-merge flag does not change where the user goes next.
			return GoToNextSetp();
		}

        private Task GoToNextSetp()
        {
            return GetFromApi(async () =>
            {
                var profiles = await PoolProfileService.GetPoolProfileListAsync();

                // Check to make sure the user has a pool profile to test,
                // Going straight to the water tests without a pool profile results in a crash.
                if (!profiles.Any())
                {
                    TrackEvent("Click", AnalyticsHelper.CreatePoolProfileEvent);
                    await NavigationService.Navigate<SpinLiteCreatePoolProfileViewModel>();
                }
                else if (!Settings.HasBluetoothDeviceBeenOnboarded)
                {
                    await NavigationService.Navigate<AccuBlue.AccuBlueOnboardingViewModel>();
                }
                else
                {
                    TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent);
                    await NavigationService.Navigate<SpinLiteWaterTestViewModel>();
                }

                // Runs after whichever branch was taken, so the login screen is dropped from the
                // back stack behind the next step.
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));

            }, true, memberName: "GoToNextSetp");
        }
    }
}
