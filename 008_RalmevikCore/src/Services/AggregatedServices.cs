/*
 * Gathers the app's shared services into one object, so a single dependency can supply logging,
 * navigation, dialogs, messaging and the domain services together. Each service arrives through
 * the constructor, which copies it into a get-only property. The class adds no behaviour of its
 * own and keeps no other state. Because the properties are read-only, the set of services is fixed
 * for the life of the instance.
 */
using System.Reactive.Linq;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using MvvmCross.Navigation;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// Code typed against IAggregatedServices sees only the members that interface declares, not
    /// necessarily every property here.
    /// </summary>
    public class AggregatedServices : IAggregatedServices
    {
        public ILogger Logger { get; }
        public IMvxNavigationService NavigationService { get; }
        public IAuthenticationService AuthenticationService { get; }        
        public IUserDialogs UserDialogs { get; }
        public IMessageHub Messenger { get; }
        public IPoolProfilesService PoolProfileService { get; }
        public IRewardsService RewardsService { get; }
        public ICustomerService CustomerService { get; }
        public IStoreLocatorService StoreLocatorService { get; }
        public IPlatformService PlatformService { get; }
        public IOrdersService OrdersService { get; }
        public IAnalyticsService AnalyticsService { get; }
        public IWaterTestService WaterTestService { get; }
        /// <summary>
        /// The property named NotificationService holds the IMaintenanceReminderManager instance,
        /// so callers reach the reminder manager under this name.
        /// </summary>
        public IMaintenanceReminderManager NotificationService { get; }
        public IGuestService GuestService { get; }
        public IHomeService HomeService { get; }
        public IGeolocationService GeolocationService { get; }
        public IShopService ShopService { get; }
        public IBasketService BasketService { get; }
        public IApplicationService ApplicationService { get; }
        public ISessionProvider SessionProvider { get; }
        public IAccuBlueService AccuBlueService { get; }

        public IStoreUserCredentialsService StoreUserCredentialsService { get; }

        /// <summary>
        /// The parameter order differs from the property order, and each property is set from the
        /// parameter of its own interface type. Adding a service therefore needs a property, a
        /// parameter and an assignment, kept in step by type rather than by position.
        /// </summary>
        public AggregatedServices(ILogger logger,
            IMvxNavigationService navigationService,
            IAuthenticationService authenticationService,
            IGuestService guestService,
            IUserDialogs userDialogs,
            IMessageHub messenger,
            IPoolProfilesService poolProfileService,
            ICustomerService customerService,
            IRewardsService rewardsService,
            IStoreLocatorService storeService,
            IPlatformService platformService,
            IOrdersService ordersService,
            IAnalyticsService analyticsService,
            IWaterTestService waterTestService,
            IMaintenanceReminderManager notificationService,
            IHomeService homeService,
            IGeolocationService geolocationService,
            IShopService shopService,
            ISessionProvider sessionProvider,
            IBasketService basketService,
            IApplicationService applicationSerivce,
            IAccuBlueService accuBlueService,
            IStoreUserCredentialsService storeUserCredentialsService)
        {
            // No arguments are checked for null. A null argument is stored as a null property and
            // surfaces only when a caller uses that service.
            Logger = logger;
            NavigationService = navigationService;
            AuthenticationService = authenticationService;
            PoolProfileService = poolProfileService;
            UserDialogs = userDialogs;
            Messenger = messenger;
            CustomerService = customerService;          
            RewardsService = rewardsService;
            PlatformService = platformService;
            // The storeService argument backs StoreLocatorService.
            StoreLocatorService = storeService;
            OrdersService = ordersService;
            AnalyticsService = analyticsService;
            WaterTestService = waterTestService;
            NotificationService = notificationService;
            GuestService = guestService;
            HomeService = homeService;
            GeolocationService = geolocationService;
            ShopService = shopService;
            BasketService = basketService;
            ApplicationService = applicationSerivce;
            SessionProvider = sessionProvider;
            AccuBlueService = accuBlueService;
            // With this last assignment, every one of the 23 properties has been set from its
            // matching parameter, so none is left at its default.
            StoreUserCredentialsService = storeUserCredentialsService;
        }        
    }
}
