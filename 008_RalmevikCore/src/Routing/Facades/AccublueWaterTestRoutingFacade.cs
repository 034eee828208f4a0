/*
 * Resolves a water-test deep link to the first screen the user is able to reach. The default is
 * the home tab. A logged-in user with a resolvable home service gets home page data fetched, then
 * is routed in this order. With no pool profile the user goes to pool profile creation. With a
 * pool profile but no onboarded Bluetooth device the user goes to device onboarding. Otherwise a
 * preloaded test-progress view model is returned. Each of the three routes logs the same analytics
 * event with flags that describe which case was hit.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.Routing.Facades
{
    public class AccublueWaterTestRoutingFacade : IMvxNavigationFacade
    {
        public async Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            var request = new MvxViewModelRequest(typeof(HomeTabViewModel));

            if (Mvx.IoCProvider.TryResolve<ISessionProvider>(out var sessionProvider) &&
                sessionProvider.IsUserLoggedIn &&
                Mvx.IoCProvider.TryResolve<IHomeService>(out var homeService))
            {
                // Analytics is optional. The result of TryResolve is discarded and every
                // TrackEvent call below uses ?., so a missing analytics service skips logging
                // without stopping navigation.
                _ = Mvx.IoCProvider.TryResolve(out IAnalyticsService? analyticsService);
                var homeSummaryWorkflow = await homeService.GetHomePageDataAsync();

                // Comparing with != true covers three cases with one check: null home data, a null
                // PoolProfile and an empty profile list all route to profile creation.
                if (homeSummaryWorkflow?.PoolProfile?.Any() != true)
                {
                    analyticsService?.TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent, new Dictionary<string, string>
                    {
                        { "authenticated", "1" },
                        { "hasPoolProfile", "0" },
                        { "isDeviceOnboarded", "0" },
                    });
                    return new MvxViewModelRequest(typeof(SpinLiteCreatePoolProfileViewModel));
                }
                else if (!Settings.HasBluetoothDeviceBeenOnboarded)
                {
                    analyticsService?.TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent, new Dictionary<string, string>
                    {
                        { "authenticated", "1" },
                        { "hasPoolProfile", "1" },
                        { "isDeviceOnboarded", "0" },
                    });
                    return new MvxViewModelRequest(typeof(AccuBlueOnboardingViewModel));
                }
                else
                {
                    analyticsService?.TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent, new Dictionary<string, string>
                    {
                        { "authenticated", "1" },
                        { "hasPoolProfile", "1" },
                        { "isDeviceOnboarded", "1" },
                    });

                    // If no view model loader is registered, this branch returns nothing and the
                    // method falls through to the home tab request, even though the analytics
                    // event was already logged.
                    if (Mvx.IoCProvider.TryResolve<IMvxViewModelLoader>(out var mvxViewModelLoader))
                    {
                        // Loads the view model here, passing true as its parameter, and wraps the
                        // loaded instance in the request so navigation shows that exact object.
                        var tab = mvxViewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(typeof(WaterlinkTestProgressViewModel)), true, null);
                        return new MvxViewModelInstanceRequest(tab);
                    }
                }
            }

            return request;
        }
    }
}
