/*
 * Runs app start-up housekeeping and device-level prompts. A one-time initialization clears any
 * stored session on first run and repairs an unreadable stored store id. The class also offers a
 * once-per-instance review prompt, a version check against the server's minimum and recommended
 * versions, and push-notification permission handling. Concurrent callers of initialization share
 * one cached task, and the version check reads app-launch data through BaseService's static cache.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;

namespace Ralmevik.Core.Services
{
    public class ApplicationService : BaseService, IApplicationService
    {
        private readonly ISecureStorageProvider _secureStore;
        private readonly IPlatformService _platformService;
        private readonly ILogger _logger;
        private readonly IRalmevikApi _ralmevikApi;
        private readonly ISessionProvider _sessionProvider;
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Set before the prompt is awaited, so only the first call on this instance prompts, even
        /// if a second call arrives while the first prompt is still open.
        /// </summary>
        private bool _reviewRequested;

        private bool _isInitialized;
        private Task _initializeTask;

        public ApplicationService(IRalmevikApi ralmevikApi, ISecureStorageProvider secureStore, IPlatformService platformService, ISessionProvider sessionProvider, ILogger logger, IRootStore rootStore, IMemoryCache memoryCache, INotificationService notificationService) : base(rootStore, memoryCache)
        {
            _secureStore = secureStore;
            _platformService = platformService;
            _sessionProvider = sessionProvider;
            _ralmevikApi = ralmevikApi;
            _logger = logger;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Callers arriving before completion get the same in-flight task. If that task faulted,
        /// _isInitialized is still false and IsCompleted is true, so the next call starts a fresh
        /// attempt instead of returning the old failure.
        /// </summary>
        public Task InitializeAsync()
        {
            if (_isInitialized) {
                return Task.CompletedTask;
            }

            if (_initializeTask?.IsCompleted ?? true) {
                _initializeTask = InitializeAsyncImpl();
            }

            return _initializeTask;
        }

        async Task InitializeAsyncImpl()
        {
            await ClearTokenOnFirstInstall();
            MigrateMyStoreData();

            _isInitialized = true;
        }

        // Android was migrated to using the CDefaultPickupStore field on Customer, iOS was not and exists as a wrapper of an existing prefix field
        // Until the iOS app is updated enough users will exist with this wrapper present, adding a migration code on android until a hard cut
        // If reading the stored value fails, reset it to -1
        void MigrateMyStoreData()
        {
            // -1 is a negative id, so AuthenticationService.MigrateMyStoreIfNeeded skips it
            // instead of writing it to the customer. Other platforms leave the setting alone.
            if (DeviceInfoHelper.Platform == DevicePlatform.Android) {
                try {
                    var storeId = Settings.MyStoreId;
                } 
                catch {
                    Settings.MyStoreId = "-1";
                }
            }
        }

        public Task RequestAppReviewIfNeeded()
        {
            if (!_reviewRequested) {
                _reviewRequested = true;
                return _platformService.PromptReviewAppAsync();
            }

            return Task.CompletedTask;
        }

        public async Task<ApplicationVersionCheckModel> CheckApplicationVersionAsync()
        {
            bool updateRequired = false;
            bool updateRecommended = false;
            
            try {
                // App-launch data goes through the static cache, which InvalidateAllCacheEntries
                // does not clear, so a login or logout does not force a new request.
                var appLaunchResponse = await GetFromCacheOrRequestStaticDataAsync(CachingConfiguration.AppLaunchCacheKey, () => _ralmevikApi.PoolProfilesClient.GetAppLaunchAsync(),
                    CachingConfiguration.AppLaunchExpiration).ConfigureAwait(false);
                var versionResponse = appLaunchResponse.AppLaunch.Version;

                if (versionResponse != null) {
                    // Version strings are split on dots, with empty parts dropped, before
                    // ToIntegerFromVersionArray turns each into a comparable integer. An update is
                    // required below the minimum version and recommended below the recommended
                    // one.
                    var minVersionArray = versionResponse.MinimumSupportedVersion.Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
                    var recVersionArray = versionResponse.MinimumRecommendedVersion.Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
                    var currVersionArray = AppInfo.VersionString.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                    var minVersion = minVersionArray.ToIntegerFromVersionArray();
                    var recVersion = recVersionArray.ToIntegerFromVersionArray();
                    var currVersion = currVersionArray.ToIntegerFromVersionArray();

                    updateRequired = currVersion < minVersion;
                    updateRecommended = currVersion < recVersion;
                }
            }
            catch (Exception ex) {
                _logger.Error(ex);
            }
            
            return new ApplicationVersionCheckModel {
                UpdateRequired = updateRequired,
                UpdateRecommended = updateRecommended
            };
        }

        async Task ClearTokenOnFirstInstall()
        {
            // The flag is cleared before the removal, so the removal is attempted only once, even
            // if it throws.
            if (Settings.IsFirstRun) {
                Settings.IsFirstRun = false;
                await _secureStore.RemoveAsync("Session");
            }
        }

        public async Task PromptForNotification(Func<Task> showNotificationPrimer)
        {
            NotificationStatus permissionStatus = await _platformService.GetNotificationStatusAsync();

            if (DeviceInfoHelper.Platform == DevicePlatform.iOS) {
                // On iOS the primer can run only while permission is undetermined; any other
                // status does nothing here.
                if (permissionStatus == NotificationStatus.Undetermined) {
                    //for ios, showing the system ask dialog is worth but once, so use an interval rule to show the primer dialog
                    DateTime lastPrimer = DateTime.MinValue;
                    try {
                        // An unreadable timestamp is logged and treated as never shown, so the
                        // primer appears.
                        lastPrimer = Settings.LastPrimerPrompt;
                    } 
                    catch(Exception e) {
                        _logger.Error(e);
                    }

                    bool promptForPrimer;
                    if (lastPrimer == DateTime.MinValue) {
                        promptForPrimer = true;
                    }
                    else {
                        // The timestamp is saved in UTC and compared in local time. Example: a
                        // primer shown 10 days ago gives 10 < 14 and is skipped; one shown 15 days
                        // ago is shown again.
                        var localPrimerTime = lastPrimer.ToLocalTime();
                        var dateDiff = DateTime.Now - localPrimerTime;
                        promptForPrimer = dateDiff.TotalDays >= 14;
                    }

                    if (promptForPrimer) {
                        // Stamped before the primer is awaited, so a primer that throws or is slow
                        // is not repeated on the next call.
                        Settings.LastPrimerPrompt = DateTime.Now.ToUniversalTime();
                        await showNotificationPrimer();
                    }
                }
            }
            else {
                //for android, register notifications silently (no permissions needed)
                RegisterForPushNotifications(true);
            }
        }

        /// <summary>
        /// Errors from the notification service are logged with this method's name and swallowed,
        /// so callers such as PromptForNotification carry on.
        /// </summary>
        public void RegisterForPushNotifications(bool register)
        {
            try
            {
                _notificationService.RegisterForPushNotifications(register);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(RegisterForPushNotifications));
            }
        }
    }
}
