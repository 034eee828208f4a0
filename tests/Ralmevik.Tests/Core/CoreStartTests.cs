/*
 * Starts Core through an MvxSetup subclass that registers the platform services App needs, then
 * checks the registrations and the first screens: launch into tour into main, a returning guest's
 * session refresh, a deep link from main and environment choice from a stored name. TestSetup and
 * the nested TestPlatformService are also reused by CoreApp for every other Core test. The
 * platform services keep their observable state in static members, so tests read what the app did
 * (exits, reminders, opened files) from those statics after driving it. Each test calls Initialize
 * itself, and StartAsync only where the launch screen is needed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Ralmevik.Core;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Starts Core the way a platform Setup does: the platform's own services are registered, the
    /// MvvmCross stand-in's setup creates App and calls Initialize, and the registered app start
    /// shows LaunchViewModel. The app's hosts are served by the backend stand-in (its collection
    /// points the process at it).
    /// </summary>
    [Collection("Backend")]
    public class CoreStartTests
    {
        /// <summary>
        /// Runs once before the first use of the class, so these tests share one device folder,
        /// unlike CoreApp.Start which makes one per app.
        /// </summary>
        static CoreStartTests()
        {
            // The device stand-in keeps preferences and caches under this folder.
            Environment.SetEnvironmentVariable("RALMEVIK_DEVICE_DIR",
                Directory.CreateTempSubdirectory("ralmevik-core-start-").FullName);
        }

        [Fact]
        public async Task App_registers_its_services_and_launch_leads_through_the_tour_to_the_main_screen()
        {
            // Forces the first-run path, so launch leads to the tour rather than straight to main.
            Settings.HasCompletedTour = false;
            var setup = new TestSetup();
            // Initialize registers the platform services, builds App and runs its Initialize, but
            // shows nothing yet; StartAsync does that.
            setup.Initialize();

            var ioc = Mvx.IoCProvider;
            // AppConfig.Environment is registered as the same instance, not a copy.
            Assert.Same(AppConfig.Environment, ioc.Resolve<IEnvironmentConfig>());
            Assert.IsType<AccuBlueService>(ioc.Resolve<IAccuBlueService>());
            // Every service the screens reach through BaseViewModel, and the SAL clients behind them.
            var services = ioc.Resolve<IAggregatedServices>();
            Assert.NotNull(services.BasketService);
            Assert.NotNull(ioc.Resolve<ISalesforceApi>().CustomerClient);
            Assert.NotNull(ioc.Resolve<IRalmevikApi>().PoolProfilesClient);
            Assert.IsType<SubscriptionService>(ioc.Resolve<ISubscriptionService>());

            // Runs the registered app start, which puts LaunchViewModel on the stack.
            await setup.StartAsync();

            var presenter = (MvxStackViewPresenter)ioc.Resolve<IMvxViewPresenter>();
            var launch = Assert.IsType<LaunchViewModel>(presenter.Top);
            // Startup begins as soon as the launch screen initializes, before the animation ends.
            Assert.NotNull(launch.StartUpTask);

            // The launch view finishes its animation; a first run goes to the tour.
            launch.AnimationSource.TrySetResult(true);
            // Both parts are needed: the tour may appear on top before launch has been removed
            // from the stack.
            await WaitUntilAsync(() => presenter.Top is TourViewModel && !presenter.Stack.Contains(launch));
            var tour = Assert.IsType<TourViewModel>(presenter.Top);
            Assert.DoesNotContain(launch, presenter.Stack);

            // Finishing the tour both records the flag and replaces the tour with main, as the
            // next asserts check.
            await tour.FinishTourCommand.ExecuteAsync();

            Assert.IsType<MainViewModel>(presenter.Top);
            Assert.True(Settings.HasCompletedTour);
        }

        [Fact]
        public async Task A_returning_guest_starts_up_against_the_servers()
        {
            // Makes launch take the returning-user path without the tour.
            Settings.IsFirstRun = false;
            var setup = new TestSetup();
            setup.Initialize();
            var ioc = Mvx.IoCProvider;
            // A guest session left by an earlier run.
            await ioc.Resolve<IAuthenticationService>().LoginGuestAsync();
            // Kept to compare with the token after startup.
            var guestToken = ioc.Resolve<ISessionProvider>().Session.Token;

            await setup.StartAsync();

            var launch = Assert.IsType<LaunchViewModel>(((MvxStackViewPresenter)ioc.Resolve<IMvxViewPresenter>()).Top);
            // Startup runs in the background after StartAsync returns, so the test polls for it.
            await WaitUntilAsync(() => launch.StartUpTask.IsCompleted);
            Assert.True(launch.StartUpTask.IsSuccessfullyCompleted, launch.StartUpTask.Exception?.ToString());
            // The guest session was refreshed through the servers.
            Assert.True(ioc.Resolve<ISessionProvider>().IsGuestLoggedIn);
            // A different token shows startup replaced the stored guest session rather than
            // reusing it.
            Assert.NotEqual(guestToken, ioc.Resolve<ISessionProvider>().Session.Token);
        }

        [Fact]
        public async Task A_deep_link_opens_its_screen_from_the_main_screen()
        {
            var setup = new TestSetup();
            setup.Initialize();
            var ioc = Mvx.IoCProvider;
            var presenter = (MvxStackViewPresenter)ioc.Resolve<IMvxViewPresenter>();
            // Main is shown directly, skipping launch, since only the deep-link handling is under
            // test.
            await ioc.Resolve<IMvxNavigationService>().Navigate<MainViewModel>();
            var main = Assert.IsType<MainViewModel>(presenter.Top);

            // What the platform does with lesl://perks.
            Settings.DeepLinkUrl = NavigationUrls.PERKS;
            // The command reads Settings.DeepLinkUrl, so the setting has to be in place before it
            // runs.
            await main.OpenDeepLinkCommand.ExecuteAsync();

            Assert.IsType<PerksTabViewModel>(presenter.Top);
            // The link is cleared after use, so a later open of main does not follow it again.
            Assert.Equal(string.Empty, Settings.DeepLinkUrl);
        }

        [Fact]
        public void A_stored_environment_name_chooses_the_environment()
        {
            // Settings persist in the device folder shared by this class, so the finally block
            // puts the default back whatever happens.
            try
            {
                Settings.Environment = "QAEnvironment";
                // Called after each change before Environment is read, so the new name takes
                // effect.
                AppConfig.Invalidate();
                Assert.IsType<QAEnvironment>(AppConfig.Environment);

                // An empty name falls back to production, as the next assert expects.
                Settings.Environment = string.Empty;
                AppConfig.Invalidate();
                Assert.IsType<ProdEnvironment>(AppConfig.Environment);
            }
            finally
            {
                Settings.Environment = string.Empty;
                AppConfig.Invalidate();
            }
        }

        /// <summary>
        /// Checks at most 100 times with 50 ms sleeps between, about five seconds, then returns
        /// without failing.
        /// </summary>
        private static async Task WaitUntilAsync(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                await Task.Delay(50);
        }

        /// <summary>
        /// What the platform Setup registers before App.Initialize, in small form.
        /// </summary>
        internal class TestSetup : MvxSetup<App>
        {
            protected override void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
            {
                // The shared logger instance is registered, so every resolve gets the same object.
                iocProvider.RegisterSingleton<ILogger>(Logger.Instance);
                // A new in-memory store per setup, so stored sessions and secrets last only as
                // long as this container.
                iocProvider.RegisterSingleton<ISecureStore>(new MemorySecureStore());
                iocProvider.RegisterSingleton<IPlatformService>(new TestPlatformService());
                iocProvider.RegisterSingleton<INotificationService>(new TestNotificationService());
                iocProvider.RegisterSingleton<IAnalyticsService>(new TestAnalyticsService());
            }
        }

        /// <summary>Keeps items as JSON, as a keychain or keystore keeps them as text.</summary>
        private class MemorySecureStore : ISecureStore
        {
            private readonly ConcurrentDictionary<string, string> _items = new ConcurrentDictionary<string, string>();
            /// <summary>
            /// Overwrites any earlier item under the same key and always reports success.
            /// </summary>
            public bool Store(string key, object item) { _items[key] = JsonConvert.SerializeObject(item); return true; }
            public Task<bool> StoreAsync(string key, object item) => Task.FromResult(Store(key, item));
            /// <summary>
            /// A missing key yields default(T), which is null for reference types.
            /// </summary>
            public T Retrieve<T>(string key) where T : new() => _items.TryGetValue(key, out var json) ? JsonConvert.DeserializeObject<T>(json) : default;
            public Task<T> RetrieveAsync<T>(string key) where T : new() => Task.FromResult(Retrieve<T>(key));
            /// <summary>
            /// Returns false when the key was not present.
            /// </summary>
            public bool Remove(string key) => _items.TryRemove(key, out _);
            public Task<bool> RemoveAsync(string key) => Task.FromResult(Remove(key));
        }

        /// <summary>
        /// Its observable state is static, so every instance the container hands out shares it, and
        /// it outlives one app; CoreApp.Start resets only NotificationStatus and ExitCount.
        /// </summary>
        internal class TestPlatformService : IPlatformService
        {
            /// <summary>What the device answers when asked about notifications.</summary>
            public static NotificationStatus NotificationStatus { get; set; } = NotificationStatus.Denied;
            /// <summary>
            /// Location and mail are reported unavailable, so the app takes its fallback paths for
            /// them.
            /// </summary>
            public bool IsGeolocationEnabled => false;
            public bool CanSendEmail => false;
            public Task<NotificationStatus> GetNotificationStatusAsync() => Task.FromResult(NotificationStatus);
            public void OpenSettings(PlatformSettingSection settingSection) { }
            /// <summary>
            /// Always reports failure and never calls noMapsInstalled.
            /// </summary>
            public Task<NavigationResult> NavigateToLocationAsync(double latitude, double longitude, string addressName, Action noMapsInstalled = null)
                => Task.FromResult(NavigationResult.Failure);
            public void OpenMailApp() { }
            /// <summary>How often the app asked to exit since the last start.</summary>
            public static int ExitCount { get; set; }
            /// <summary>
            /// Counts requests instead of ending the process, so a test can assert that the app
            /// asked to exit.
            /// </summary>
            public void ExitApp() => ExitCount++;
            public void SetScreenBrightness(float brightness) { }
            public void RestoreScreenBrightness() { }
            public Task PromptReviewAppAsync() => Task.CompletedTask;
            /// <summary>The reminders the device has pending, by id.</summary>
            public static ConcurrentDictionary<string, MaintenanceReminder> Pending { get; } = new ConcurrentDictionary<string, MaintenanceReminder>();
            /// <summary>
            /// Keyed by reminder id, so scheduling the same id again replaces the earlier entry.
            /// </summary>
            public Task ScheduleReminder(MaintenanceReminder reminder) { Pending[reminder.Id] = reminder; return Task.CompletedTask; }
            /// <summary>
            /// Updates leave Pending as it was; only schedule and remove change it.
            /// </summary>
            public Task UpdateReminder(MaintenanceReminder reminder) => Task.CompletedTask;
            public Task RemoveReminder(MaintenanceReminder reminder) { Pending.TryRemove(reminder.Id, out _); return Task.CompletedTask; }
            /// <summary>
            /// Every reminder reports the minimum date as its next trigger.
            /// </summary>
            public Task<DateTime> GetNextTriggerDate(MaintenanceReminder reminder) => Task.FromResult(DateTime.MinValue);
            public Task RemoveAllReminders() => Task.CompletedTask;
            public bool CanMakeDevicePayments() => false;
            public static string OpenedFile { get; set; }
            /// <summary>
            /// Records only the path; the test checks that the file exists on disk.
            /// </summary>
            public Task OpenFileInBrowserAsync(string filePath) { OpenedFile = filePath; return Task.CompletedTask; }
        }

        /// <summary>
        /// Push, tags and tracking calls are accepted and dropped; only the channel id returns a
        /// value.
        /// </summary>
        private class TestNotificationService : INotificationService
        {
            public void SetLocationTrackingEnabled(bool enabled) { }
            public void RegisterForPushNotifications(bool register) { }
            public void SetReminderNamedUser(string id) { }
            public string GetNotificationChannelId() => "reminders";
            public void ToggleNotificationTagName(bool isOn, string tag) { }
        }

        /// <summary>
        /// Every analytics call is accepted and discarded, so screens can track freely without side
        /// effects.
        /// </summary>
        private class TestAnalyticsService : IAnalyticsService
        {
            public void SetUserId() { }
            public void TrackPage(string pageNameToTrack) { }
            public void TrackEvent(string eventName, Dictionary<string, string> eventParams) { }
            public void TrackEvent(string eventAction, string eventName) { }
            public void TrackEvent(string eventAction, string eventName, Dictionary<string, string> eventParams) { }
        }
    }
}
