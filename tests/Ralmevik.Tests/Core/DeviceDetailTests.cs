using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.MyPool;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The calibration step: a kit waiting for its calibration with no tester in reach
    /// tells the customer the calibration failed and leaves the calibration screen.
    /// </summary>
    [Collection("Backend")]
    public class DeviceDetailTests
    {
        [Fact]
        public async Task Calibrating_a_kit_with_no_tester_in_reach_fails_and_closes_the_screen()
        {
            var app = CoreApp.Start();
            Microsoft.Maui.Storage.Preferences.Set(PreferencesKeys.KitNeedsCalibration, true);
            try
            {
                await app.Navigation.Navigate<CalibrationProgressViewModel>();

                await CoreApp.WaitUntilAsync(() => app.Dialogs.Shown.Any() && !app.Presenter.Stack.OfType<CalibrationProgressViewModel>().Any());
                Assert.Empty(app.Presenter.Stack.OfType<CalibrationProgressViewModel>());
                Assert.Contains(app.Dialogs.Shown, d => d.Contains(LocalizationKeys.CalibrationFailed));
            }
            finally
            {
                Microsoft.Maui.Storage.Preferences.Set(PreferencesKeys.KitNeedsCalibration, false);
            }
        }
    }
}
