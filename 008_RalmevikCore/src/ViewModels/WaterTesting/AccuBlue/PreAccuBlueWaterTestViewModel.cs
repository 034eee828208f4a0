/*
 * Shared base for screens that start or finish a device water test.
 * ValidatePoolProfileAndStartWaterTest lets the user choose manual strips or the device. On the
 * device path it routes by login state, by whether any pool profile exists and by the onboarded
 * setting, and logs one analytics event per branch. RequestBluetoothPersmissionsAsync wraps device
 * preparation and turns each known exception into a dialog. ProcessResultAsync copies readings
 * into the shared water test state and opens the summary.
 */
using System;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.WaterTesting.AccuBlue
{
    using System.Linq;
    using System.Threading.Tasks;

    public class PreAccuBlueWaterTestViewModel : BaseExpansionListViewModel
    {
        /// <summary>
        /// Shared water test state that ProcessResultAsync writes into. It is set only by the
        /// two-argument constructor, so ProcessResultAsync needs a subclass built through that one.
        /// </summary>
        protected readonly IModelState<WaterTestState> _waterTestState;

        public PreAccuBlueWaterTestViewModel(IAggregatedServices aggregatesServices) :
            base(aggregatesServices)
        {
        }

        public PreAccuBlueWaterTestViewModel(IAggregatedServices services, IModelState<WaterTestState> waterTestState) :
            base(services)
        {
            _waterTestState = waterTestState;
        }

        protected async Task ValidatePoolProfileAndStartWaterTest()
        {
            var manualTestStrip = Strings.Manual_Test_Strip;
            var waterLink = Strings.AccuBlue;
            // The returned text is compared against the same localized strings that were shown, so
            // the choice is matched by text. Cancel matches neither branch, and nothing happens.
            var selection = await ShowActionSheetAsync(new[]
                    {
                        waterLink,
                        manualTestStrip
                    },
                Strings.HowTestWater,
                "Cancel");

            if (selection == manualTestStrip)
            {
                TrackEvent("Click", AnalyticsHelper.StartWaterTestEvent);
                await NavigationService.Navigate(typeof(WaterTestInputViewModel));
            }
            else if (selection == waterLink)
            {
                // Logged-out users go straight to the login screen. Logged-in users need their
                // home data fetched first to decide which screen comes next.
                if (SessionProvider.IsUserLoggedIn)
                {
                    await GetFromApi(async () =>
                        {
                            var poolProfiles = (await HomeService.GetHomePageDataAsync(false)).PoolProfile;
                            // A null or empty profile list means there is nothing to test against,
                            // so the user is sent to create a pool profile before any test.
                            if (poolProfiles == null || !poolProfiles.Any())
                            {
                                TrackEvent("Click", AnalyticsHelper.CreatePoolProfileEvent);
                                AnalyticsService.TrackEvent("Click",
                                    AnalyticsHelper.StartSpinLiteWaterTestEvent,
                                    new System.Collections.Generic.Dictionary<string, string>()
                                    {
                                        {"authenticated", "1"},
                                        {"hasPoolProfile", "0"},
                                        {"isDeviceOnboarded", "0"}
                                    });
                                await NavigationService.Navigate<SpinLiteCreatePoolProfileViewModel>();
                            }
                            else
                            {
                                // With a profile present, the onboarded setting picks the screen.
                                // AccuBlueOnboardingViewModel sets it after a successful
                                // preparation, and it decides between the setup screen and going
                                // straight to testing.
                                if (!Settings.HasBluetoothDeviceBeenOnboarded)
                                {
                                    AnalyticsService.TrackEvent("Click",
                                        AnalyticsHelper.StartSpinLiteWaterTestEvent,
                                        new System.Collections.Generic.Dictionary<string, string>()
                                        {
                                            {"authenticated", "1"},
                                            {"hasPoolProfile", "1"},
                                            {"isDeviceOnboarded", "0"}
                                        });
                                    await NavigationService.Navigate<AccuBlueOnboardingViewModel>();
                                }
                                else
                                {
                                    AnalyticsService.TrackEvent("Click",
                                        AnalyticsHelper.StartSpinLiteWaterTestEvent,
                                        new System.Collections.Generic.Dictionary<string, string>()
                                        {
                                            {"authenticated", "1"},
                                            {"hasPoolProfile", "1"},
                                            {"isDeviceOnboarded", "1"}
                                        });
                                    // The test screen opens only when preparation returns true. On
                                    // false the user remains on the current screen.
                                    if (await RequestBluetoothPersmissionsAsync())
                                    {
                                        await NavigationService.Navigate<SpinLiteWaterTestViewModel>();
                                    }
                                }
                            }
                        });
                }
                else
                {
                    AnalyticsService.TrackEvent("Click",
                        AnalyticsHelper.StartSpinLiteWaterTestEvent,
                        new System.Collections.Generic.Dictionary<string, string>()
                        {
                            {"authenticated", "0"},
                            {"hasPoolProfile", "0"},
                            {"isDeviceOnboarded", "0"}
                        });
                    await NavigationService.Navigate(typeof(SpinLiteWaterTestLoginViewModel));
                }
            }
        }

        /// <summary>
        /// Returns what PrepareForWaterTestAsync returns, or false once any exception has been
        /// caught and handled. Location permission errors and service errors flagged with
        /// OpenSettings offer to open the matching settings page. A missing device offers a retry,
        /// and any other exception shows a generic alert.
        /// </summary>
        protected async Task<bool> RequestBluetoothPersmissionsAsync()
        {
            var success = false;
            try
            {
                success = await AccuBlueService.PrepareForWaterTestAsync();
            }
            catch (LocationPermissionException ex)
            {
                if (await UserDialogs.ConfirmAsync(ex.Message,
                    ex.Title, Strings.Settings, Strings.OK))
                {
                    PlatformService.OpenSettings(PlatformSettingSection.LocationServices);
                }
            }
            catch (DeviceNotFoundException ex)
            {
                if (await UserDialogs.ConfirmAsync(ex.Message,
                    ex.Title, Strings.Try_Again, Strings.Cancel))
                {
                    // The retry recurses, so the user can retry any number of times, and the
                    // retried call's result is returned directly.
                    return await RequestBluetoothPersmissionsAsync();
                }
            }
            catch (AccuBlueServiceException ex) when (ex.OpenSettings)
            {
                // Because of the when filter, service errors without OpenSettings skip this
                // handler and fall through to the generic alert below.
                if (await UserDialogs.ConfirmAsync(ex.Message,
                    ex.Title, Strings.Settings, Strings.OK))
                {
                    PlatformService.OpenSettings(PlatformSettingSection.ApplicationSettings);
                }
            }
            catch (Exception ex)
            {
                await UserDialogs.AlertAsync(Strings.Something_Went_Wrong, Strings.Oops_Client);
            }

            return success;
        }

        /// <summary>
        /// Clears the busy flag, then maps each reading by its test type onto the matching field of
        /// the shared state, casting the value to float. Types without a case are ignored, and a
        /// repeated type overwrites the earlier value. Returns true once navigation to the summary
        /// has been awaited.
        /// </summary>
        public virtual async Task<bool> ProcessResultAsync(AccuBlueResult result, NavigationContext context)
        {
            Logger.Debug(this.GetType().Name, "ProcessResult Started");
            IsBusy = false;
            var waterTest = _waterTestState.State;
            foreach (var reading in result.Readings)
            {
                System.Console.WriteLine($"{reading.TestType}: {reading.TestValue}");
                var testValue = (float)reading.TestValue;
                switch (reading.TestType)
                {
                    case WaterTestType.FreeAvailableChlorine:
                        waterTest.FreeAvailableChlorine = testValue;
                        break;
                    // AvailableChlorine readings are stored as total available chlorine.
                    case WaterTestType.AvailableChlorine:
                        waterTest.TotalAvailableChlorine = testValue;
                        break;
                    case WaterTestType.Bromine:
                        waterTest.Bromine = testValue;
                        break;
                    case WaterTestType.Biguanides:
                        waterTest.Biguanides = testValue;
                        break;
                    case WaterTestType.pH:
                        waterTest.Ph = testValue;
                        break;
                    case WaterTestType.Alkalinity:
                        waterTest.TotalAlkalinity = testValue;
                        break;
                    case WaterTestType.CyanuricAcid:
                        waterTest.CyanuricAcid = testValue;
                        break;
                    case WaterTestType.Iron:
                        waterTest.Iron = testValue;
                        break;
                    case WaterTestType.Copper:
                        waterTest.Copper = testValue;
                        break;
                    case WaterTestType.Phosphates:
                        waterTest.Phosphates = testValue;
                        break;
                    case WaterTestType.CalciumHardness:
                        waterTest.CalciumHardness = testValue;
                        break;
                    case WaterTestType.Salt:
                        waterTest.Salt = testValue;
                        break;
                }
            }
            Logger.Debug(this.GetType().Name, "ProcessResult Ended");
            Logger.Debug(this.GetType().Name, "Navigating To WaterTestSummaryViewModel");
            // The context is handed to the summary screen as its navigation parameter.
            await NavigationService.Navigate<NavigationContext>(typeof(WaterTestSummaryViewModel), context);

            return true;
        }
    }
}
