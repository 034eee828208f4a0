/*
 * Specialises pool-profile creation for the SpinLite water test. The constructor makes sure the
 * shared water-test state holds a state object. SavePoolProfileAsync stores the new profile there
 * and then routes either to Bluetooth onboarding or, once device preparation succeeds, to the
 * water test. RequestBluetoothPersmissionsAsync turns each preparation failure into a dialog and a
 * false result, and closing dismisses the whole modal through a presentation hint.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Stores;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Strings = Ralmevik.Core.Tools.Strings;
using Ralmevik.Core.Tools.Helpers;
using LPoolProfile = Ralmevik.DTO.PoolProfile;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class SpinLiteCreatePoolProfileViewModel : WaterTestingCreatePoolProfileViewModel
    {
        public SpinLiteCreatePoolProfileViewModel(IAggregatedServices aggregatesServices, WaterTestStateStore waterTestStateStore, IModelState<WaterTestState> waterTestState) : base(aggregatesServices, waterTestStateStore, waterTestState)
        {
            // Guarantees that State exists, so ClearPoolProfile and SavePoolProfileAsync can
            // assign State.PoolProfile without a null check.
            if (WaterTestState.State == null)
            {
                WaterTestState.State = new WaterTestState();
            }
        }

        // The iOS screen turns creating off each time it loads.
        private bool _createPoolProfileEnabled;
        public bool CreatePoolProfileEnabled
        {
            get => _createPoolProfileEnabled;
            set => SetProperty(ref _createPoolProfileEnabled, value);
        }

        /// <summary>Drops the profile held in the water-test state (cancelling the screen).</summary>
        public void ClearPoolProfile() => WaterTestState.State.PoolProfile = null;

        protected override async Task SavePoolProfileAsync(bool isNewProfile, LPoolProfile poolProfile)
        {
            TrackEvent("Click", AnalyticsHelper.SpinLitePoolProfileCreated);

            await GetFromApi(async () =>
            {
                HydratePoolProfile(poolProfile);

                if (SessionProvider.IsUserLoggedIn)
                {
                    // Only a logged-in user's profile is sent to the service, and the profile it
                    // returns replaces the local one; a logged-out user keeps the hydrated local
                    // profile in the state.
                    poolProfile = await PoolProfileService.CreatePoolProfileAsync(poolProfile);
                }

                WaterTestState.State.PoolProfile = poolProfile;

                if (!Settings.HasBluetoothDeviceBeenOnboarded)
                {
                    await NavigationService.Navigate<AccuBlueOnboardingViewModel>();
                }
                else
                {
                    TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent);

                    if (await RequestBluetoothPersmissionsAsync())
                    {
                        await NavigationService.Navigate<SpinLiteWaterTestViewModel>();
                    }
                    else
                    {
                        //error accepting permissions, close
                        await DoCloseAsync();
                        // Returning here skips the back-stack removal below, because the modal is
                        // already being closed.
                        return;
                    }
                }

                if (SessionProvider.IsUserLoggedIn)
                {
                    // When the user is logged in, this screen is taken off the back stack after
                    // navigating onward, so going back does not return to the creation form.
                    await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
                }
            }, true, memberName: "SavePoolProfileAsync");
        }

        /// <summary>
        /// Requests the bluetooth persmissions.
        /// </summary>
        /// <returns>returns a boolean value. true if permissions are granted otherwise false</returns>
        protected async Task<bool> RequestBluetoothPersmissionsAsync()
        {
            // Stays false on every caught failure; only the device-not-found retry can still
            // return true, through its recursive call.
            bool success = false;

            try
            {
                success = await AccuBlueService.PrepareForWaterTestAsync();
            }
            catch (LocationPermissionException ex)
            {
                if (await UserDialogs.ConfirmAsync(ex.Message, ex.Title, Strings.Settings, Strings.OK))
                {
                    PlatformService.OpenSettings(PlatformSettingSection.LocationServices);
                }

                // A location denial always returns false, whether or not the user chose to open
                // settings.
                return success;
            }
            catch (DeviceNotFoundException ex)
            {
                if(await UserDialogs.ConfirmAsync(ex.Message, ex.Title, Strings.Try_Again, Strings.Cancel))
                {
                    // Each Try Again starts a fresh attempt with its own handlers; choosing Cancel
                    // falls through and returns false.
                    return await RequestBluetoothPersmissionsAsync();
                }
            }
            catch (AccuBlueServiceException ex) when (ex.OpenSettings)
            {
                if (await UserDialogs.ConfirmAsync(ex.Message, ex.Title, Strings.Settings, Strings.OK))
                {
                    PlatformService.OpenSettings(PlatformSettingSection.ApplicationSettings);
                }
            }
            catch
            {
                // Reached by any other exception, including an AccuBlueServiceException whose
                // OpenSettings is false.
                await UserDialogs.AlertAsync(Strings.Something_Went_Wrong, Strings.Oops_Client);
            }

            return success;
        }

        protected override Task DoCloseAsync()
        {
            return NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }
    }
}
