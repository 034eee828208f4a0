using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Setting up a Bluetooth tester when none is in reach (the BLE stand-in finds no
    /// device).
    /// </summary>
    [Collection("Backend")]
    public class WaterTests
    {
        [Fact]
        public async Task Onboarding_a_tester_that_is_not_in_reach_keeps_the_user_on_onboarding()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("bletester");
            Settings.HasBluetoothDeviceBeenOnboarded = false;

            var onboarding = await app.ShowAsync<AccuBlueOnboardingViewModel>();
            // No tester found: the user is offered Try Again; the second answer is Cancel.
            var asked = 0;
            app.Dialogs.Confirm = message => ++asked == 1;
            await ((MvvmCross.Commands.IMvxAsyncCommand)onboarding.NextCommand).ExecuteAsync();

            Assert.Equal(2, asked);
            Assert.Contains(app.Dialogs.Shown, d => d.Contains("Unable to connect to the AccuBlue Home"));

            Assert.Same(onboarding, app.Presenter.Stack.Last());
            Assert.DoesNotContain(app.Presenter.Stack, vm => vm is SpinLiteWaterTestViewModel);
            Assert.False(Settings.HasBluetoothDeviceBeenOnboarded);
        }
    }
}
