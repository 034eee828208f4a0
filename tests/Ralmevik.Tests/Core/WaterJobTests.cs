using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Job 22: setting up a Bluetooth tester when none is in reach (the BLE stand-in finds no
    /// device).
    /// </summary>
    [Collection("Backend")]
    public class WaterJobTests
    {
        [Fact]
        public async Task Onboarding_a_tester_that_is_not_in_reach_keeps_the_user_on_onboarding()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("bletester");
            Settings.HasBluetoothDeviceBeenOnboarded = false;

            var onboarding = await app.ShowAsync<AccuBlueOnboardingViewModel>();
            await ((MvvmCross.Commands.IMvxAsyncCommand)onboarding.NextCommand).ExecuteAsync();

            Assert.Same(onboarding, app.Presenter.Stack.Last());
            Assert.DoesNotContain(app.Presenter.Stack, vm => vm is SpinLiteWaterTestViewModel);
            Assert.False(Settings.HasBluetoothDeviceBeenOnboarded);
        }
    }
}
