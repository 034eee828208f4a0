/*
 * Screen that introduces device setup in the first-run flow. Its Next command asks the base class
 * to prepare the Bluetooth device and records the outcome as an analytics event. Only on success
 * does it mark the device as onboarded and move to the water test screen.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.WaterTesting.AccuBlue
{
    /// <summary>
    /// The AccuBlue setup subflow of the first time user flow.
    /// </summary>
    public class AccuBlueOnboardingViewModel : PreAccuBlueWaterTestViewModel
    {
        private IMvxAsyncCommand _nextCommand;

        public string InstructionText => Strings.Follow_along_on_the_next_screen_to_setup__test__and_sync_your_AccuBlue_Home_;

        public string WelcomeText => Strings.Welcome;

        public string NextButtonTitle => Strings.Next;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public IMvxAsyncCommand NextCommand => _nextCommand ?? (_nextCommand = new MvxAsyncCommand(OnNextClicked));

        public AccuBlueOnboardingViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.Device_Setup;
        }

        private async Task OnNextClicked()
        {
            var isConnected = await RequestBluetoothPersmissionsAsync();

            AnalyticsService.TrackEvent("Click", AnalyticsHelper.OnboardingPairDevice,
                new System.Collections.Generic.Dictionary<string, string>()
                {
                    {"isConnected", isConnected ? "1" : "0"}
                });
            // On failure nothing else happens here, so the user stays on this screen and can press
            // Next again.
            if (isConnected)
            {
                Settings.HasBluetoothDeviceBeenOnboarded = true;
                await NavigationService.Navigate<SpinLiteWaterTestViewModel>();
            }
        }
    }
}
