/*
 * Manages the customer's sign-in lifecycle against the customer API: login, guest login,
 * registration, token refresh, password reset and logout. Login and refresh both go through
 * OnLoginAsync. It clears cached data, stores the session under the Session key, moves a locally
 * saved store id onto the customer record, and updates the logger and analytics user ids.
 * OnLogoutAsync reverses this. The constructor hooks two Flurl listeners onto calls to the
 * configured base URL. One refreshes a session close to expiry before the call. The other reacts
 * to unauthorized errors by signing in again with stored credentials or logging out.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;
using Ralmevik.SAL.Salesforce;
using Microsoft.Extensions.Caching.Memory;
using Flurl.Http;
using Galsazo.Common.Mobile.Extensions;

namespace Ralmevik.Core.Services
{
    public class AuthenticationService : BaseService, IAuthenticationService
    {
        public const string GUEST_USER = "Guest";

        private readonly ISecureStorageProvider _secureStore;
        private readonly ISessionProvider _sessionProvider;
        private readonly IMessageHub _messenger;
        private readonly ILogger _logger;
        private readonly IAnalyticsService _analyticsService;
        private readonly ISalesforceApi _salesforceApi;
        private readonly IStoreUserCredentialsService _storeUserCredentialsService;

        public AuthenticationService(ISessionProvider session, ISecureStorageProvider secureStore, IMessageHub messenger, ILogger logger, IAnalyticsService analyticsService, IRootStore rootStore, IMemoryCache memoryCache, ISalesforceApi salesforceApi, IStoreUserCredentialsService storeUserCredentialsService) : base(rootStore, memoryCache)
        {
            _secureStore = secureStore;
            _sessionProvider = session;
            _messenger = messenger;
            _analyticsService = analyticsService;
            _logger = logger;
            _salesforceApi = salesforceApi;
            _storeUserCredentialsService = storeUserCredentialsService;

            // Applies to the client Flurl keeps for this base URL, so calls made through it run
            // RefreshTokenIfNeeded before sending and HandleApiErrorAsync on failure.
            FlurlHttp.ConfigureClient(AppConfig.Environment.BaseSalesforceUrl.ToString(), client => {
                client.Configure(settings => {
                    settings.AddBeforeCallListener(RefreshTokenIfNeeded);
                    settings.AddErrorListener(HandleApiErrorAsync);
                });
            });
        }

        public async Task<Session> LoginAsync(string userName, string pwd, CancellationToken token)
        {
            // Errors from the login call propagate to the caller; OnLoginAsync runs only after a
            // successful login.
            var session = await _salesforceApi.CustomerClient.LoginAsync(userName, pwd, token);
            await OnLoginAsync(session);
            return session;
        }

        /// <summary>
        /// With stay-signed-in and stored credentials, signs in again instead of logging out; logs
        /// out when the stored credentials are refused.
        /// </summary>
        async Task HandleUnauthorizedAsync(CancellationToken token = default)
        {
            if (Settings.IsStaySignedIn)
            {
                // Only UnauthorizedException from the stored-credential login is caught, and it
                // falls through to logout. Any other exception propagates and skips the logout.
                var ralmevikCredentials = await _storeUserCredentialsService.GetStoredRalmevikCredentialsAsync();
                if (ralmevikCredentials != null)
                {
                    try
                    {
                        await LoginAsync(ralmevikCredentials.Username, ralmevikCredentials.Password, token);
                        return;
                    }
                    catch (UnauthorizedException)
                    {
                    }
                }
            }

            await LogoutAsync(token);
        }

        public async Task RefreshTokenAsync(CancellationToken token = default)
        {
            var session = _sessionProvider.Session;
            var refreshToken = session.RefreshToken;

            // The refreshed session goes through the same OnLoginAsync path as a password login,
            // so every refresh clears caches and runs the store migration.
            var newSession = await _salesforceApi.CustomerClient.RefreshTokenAsync(token);
            await OnLoginAsync(newSession);
        }

        /// <summary>
        /// No authorization is required for login as guest; server allocates us a Guest token instead. 
        /// Result of calling this is signin as Guest, since may or not need it, let's not post messages here.
        /// </summary>
        public async Task LoginGuestAsync(CancellationToken token = default)
        {
            // Only stores the guest session. Unlike OnLoginAsync, it clears no caches and does not
            // update the analytics or logger identity.
            var session = await _salesforceApi.CustomerClient.LoginGuestAsync(token).ConfigureAwait(false);
            await _secureStore.StoreAsync("Session", session).ConfigureAwait(false);
        }

        public async Task RegisterAsync(RegistrationRequest registrationRequest, CancellationToken token)
        {
            // login as guest to obtain the token to register.
            await LoginGuestAsync();

            // Registration runs with the guest session stored above and does not sign the new
            // customer in, so the stored session is still the guest one afterwards. Login is set
            // to the email address, and the chosen store id goes straight into
            // CDefaultPickupStore.
            await _salesforceApi.CustomerClient.RegisterAsync(new CustomerRegistration
            {
                Customer = new Customer
                {
                    FirstName = registrationRequest.FirstName,
                    LastName = registrationRequest.LastName,
                    Email = registrationRequest.Email,
                    PhoneHome = registrationRequest.PhoneNumber,
                    Enabled = true,
                    AuthType = AuthTypeEnum.Registered,
                    Login = registrationRequest.Email,
                    CDefaultPickupStore = registrationRequest.MyStoreId
                },
                Password = registrationRequest.Password
            });
        }

        public async Task LogoutAsync(CancellationToken token = default)
        {
            await OnLogoutAsync();
        }

        async Task OnLogoutAsync()
        {
            // Read before the session goes: the reminders to take off are the leaving customer's.
            var customer = _sessionProvider.Session?.Customer;

            // The four store caches clear in parallel. Every non-static BaseService cache entry is
            // then evicted before the stored session and saved credentials are removed.
            await Task.WhenAll(new[] {
                rootStore.TreatmentPlanStore.ClearCacheAsync(),
                rootStore.TreatmentStepStore.ClearCacheAsync(),
                rootStore.DefaultPoolProfileStore.ClearCacheAsync(),
                rootStore.WaterTestStateStore.ClearCacheAsync() // clear out any logged in tests
            });

            InvalidateAllCacheEntries();

            await _secureStore.RemoveAsync("Session");
            await _storeUserCredentialsService.RemoveAsync();

            // Reminders are reset for any customer, guest included, while LogoutMessage is
            // published only for registered customers.
            if (customer != null)
                _messenger.Publish(new ResetRemindersMessage(this, customer));
            if (customer?.AuthType == AuthTypeEnum.Registered)
                _messenger.Publish(new LogoutMessage(this));

            // Runs last, so the logger and analytics ids are read from the session provider after
            // the stored session has been removed.
            TrackSessionAnalytics();
        }

        public Task ForgotPasswordAsync(string emailAddress, CancellationToken token = default)
        {
            var passwordResetRequest = new PasswordReset
            {
                Identification = emailAddress,
                Type = PasswordResetTypeEnum.Email
            };

            return _salesforceApi.CustomerClient.PostCustomersPasswordResetAsync(passwordResetRequest);
        }

        async Task OnLoginAsync(Session session)
        {
            // Caches are dropped before the new session is stored, so nothing cached for the
            // previous user carries over into this one.
            InvalidateAllCacheEntries();
            await rootStore.WaterTestStateStore.ClearCacheAsync();

            await _secureStore.StoreAsync("Session", session).ConfigureAwait(false);
            Settings.UserName = session.Customer.Email;

            await MigrateMyStoreIfNeeded(session.Customer);

            // A null store id compares false and is left as it is.
            if (session.Customer.CDefaultPickupStore?.Equals("-1", StringComparison.InvariantCultureIgnoreCase) ?? false)
            {
                //write the -1 value out as an empty/null string
                //preventing the primer from triggering.
                //we only want to see the primer modal if value is not set.
                session.Customer.CDefaultPickupStore = "";
                await _salesforceApi.CustomerClient.UpdateCustomerAsync(session.Customer.CustomerId, session.Customer);
            }

            TrackSessionAnalytics();
        }

        /// <summary>
        /// Moves a locally saved store id onto the customer record once; empty, non-numeric and
        /// negative values stay in the setting and are not sent. Example: 42 is copied to
        /// CDefaultPickupStore and saved to the server, and the setting is cleared to null so later
        /// logins skip it. If the update throws, the setting stays and the exception propagates out
        /// of OnLoginAsync.
        /// </summary>
        async Task MigrateMyStoreIfNeeded(Customer customer)
        {
            if (string.IsNullOrEmpty(Settings.MyStoreId))
                return;
            if (int.TryParse(Settings.MyStoreId, out int myStoreId))
            {
                if (myStoreId < 0)
                    return;
                customer.CDefaultPickupStore = Settings.MyStoreId;
                await _salesforceApi.CustomerClient.UpdateCustomerAsync(customer.CustomerId, customer);
                Settings.MyStoreId = null;
            }
        }

        void TrackSessionAnalytics()
        {
            var session = _sessionProvider.Session;

            // A missing session or customer field falls back to Guest for each of the email, first
            // name and last name.
            _logger.SetCurrentUser(Settings.UniqueClientIdentifier, session?.Customer?.Email ?? GUEST_USER, session?.Customer?.FirstName ?? GUEST_USER, session?.Customer?.LastName ?? GUEST_USER);
            _analyticsService.SetUserId();
        }

        async Task RefreshTokenIfNeeded(FlurlCall arg)
        {
            // Calls whose Uri.Segments include an auth entry pass through without a refresh check,
            // as do calls made with no session.
            if(arg.Request?.Url?.ToUri()?.Segments?.Contains("auth") == true)
                return;
            if (_sessionProvider.HasSession)
            {
                var expireTime = _sessionProvider.Session.ExpireTime.ToLocalTime();
                var startTime = _sessionProvider.Session.StartTime.ToLocalTime();
                var now = DateTime.Now;
                // Example: with 15 minutes left the session is refreshed before the call; with 35
                // minutes left nothing happens. A refresh failure is logged, and the original call
                // still goes ahead.
                var remainingMinutes = expireTime.Subtract(now).Minutes;

                System.Diagnostics.Debug.WriteLine($"[AuthService] - Session Time start {startTime}");
                System.Diagnostics.Debug.WriteLine($"[AuthService] - Session Time end {expireTime}");
                System.Diagnostics.Debug.WriteLine($"[AuthService] - Session Time remaining {remainingMinutes}");

                // if negative, it means it's already expired, hence we should refresh;
                // we refresh if remaining minutes is < 20 because most interactions will take
                // close to 10-15 minutes; so this "protects" us against the session expiring and we attempt to refresh...
                if (remainingMinutes < 0 || remainingMinutes <= 20)
                {
                    try
                    {
                        await RefreshTokenAsync();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"[AuthService] - Session Expired");
                }
            }
        }

        /// <summary>
        /// Errors other than unauthorized are left untouched. The call is not marked handled, so
        /// the original exception still reaches the caller.
        /// </summary>
        protected async Task HandleApiErrorAsync(FlurlCall call)
        {
            // With stay-signed-in and stored credentials, a 401 signs in again instead of logging out.
            // A refused sign-in or refresh is not signed in again, so stored credentials that no
            // longer work do not loop; with stay-signed-in it does not log the user out here.
            if (call.Exception is UnauthorizedException) {
                if (call.Request?.Url?.ToUri()?.Segments?.Contains("auth") != true)
                    await HandleUnauthorizedAsync();
                else if (!Settings.IsStaySignedIn)
                    await OnLogoutAsync();
            }
        }
    }
}
