namespace Ralmevik.Core.Interfaces
{
    using Acr.UserDialogs;
    using MvvmCross.Navigation;
    using Ralmevik.Core.Services;

    //Repositories/services can extend IAggregatedServices
    /// <summary>
    /// Aggregated services.
    /// </summary>
    public interface IAggregatedServices
    {
        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        ILogger Logger { get; }

        /// <summary>
        /// Gets the platform specific service.
        /// </summary>
        /// <value>The platform specific service.</value>
        IApplicationService ApplicationService { get; }

        /// <summary>
        /// Gets the accu blue.
        /// </summary>
        /// <value>The accu blue.</value>
        IAccuBlueService AccuBlueService { get; }

        /// <summary>
        /// Gets the nav service.
        /// </summary>
        /// <value>The nav service.</value>
        IMvxNavigationService NavigationService { get; }

        /// <summary>
        /// Gets the authentication service.
        /// </summary>
        /// <value>The authentication service.</value>
        IAuthenticationService AuthenticationService { get; }

        /// <summary>
        /// Gets the guest service.
        /// </summary>
        /// <value>The guest service.</value>
        IGuestService GuestService { get; }

        /// <summary>
        /// Gets the pool profile service.
        /// </summary>
        /// <value>The pool profile service.</value>
        IPoolProfilesService PoolProfileService { get; }

        /// <summary>
        /// Gets the dialog service.
        /// </summary>
        /// <value>The dialog service.</value>
        IUserDialogs UserDialogs { get; }

        /// <summary>
        /// Gets the messenger.
        /// </summary>
        /// <value>The messenger.</value>
        IMessageHub Messenger { get; }

        /// <summary>
        /// Gets the customer service.
        /// </summary>
        /// <value>The customer service.</value>
        ICustomerService CustomerService { get; }

        /// <summary>
        /// Gets the rewards service.
        /// </summary>
        /// <value>The rewards service.</value>
        IRewardsService RewardsService { get; }

        /// <summary>
        /// Gets the platform service.
        /// </summary>
        /// <value>The platform service.</value>
        IPlatformService PlatformService { get; }

        /// <summary>
        /// Gets the store locator service.
        /// </summary>
        /// <value>The store locator service.</value>
        IStoreLocatorService StoreLocatorService { get; }

        /// <summary>
        /// Gets the order service.
        /// </summary>
        /// <value>The order service.</value>
        IOrdersService OrdersService { get; }

        /// <summary>
        /// Gets the analytics service.
        /// </summary>
        /// <value>The analytics service.</value>
        IAnalyticsService AnalyticsService { get; }

        /// <summary>
        /// Gets the water test service.
        /// </summary>
        /// <value>The water test service.</value>
        IWaterTestService WaterTestService { get; }

        /// <summary>
        /// Gets the notification service.
        /// </summary>
        /// <value>The notification service.</value>
        IMaintenanceReminderManager NotificationService { get; }

        /// <summary>
        /// Gets the home service.
        /// </summary>
        /// <value>The home service.</value>
        IHomeService HomeService { get; }

        /// <summary>
        /// Gets the geolocation service.
        /// </summary>
        /// <value>The geolocation service.</value>
        IGeolocationService GeolocationService { get; }

        /// <summary>
        /// Gets the shop service.
        /// </summary>
        /// <value>The shop service.</value>
        IShopService ShopService { get; }

        /// <summary>
        /// Gets the basket service.
        /// </summary>
        /// <value>The basket service.</value>
        IBasketService BasketService { get; }

        /// <summary>
        /// Gets the session provider.
        /// </summary>
        /// <value>The session provider.</value>
        ISessionProvider SessionProvider { get; }

        /// <summary>
        /// Gets the store user credentials service.
        /// </summary>
        /// <value>The store user credentials service.</value>
        IStoreUserCredentialsService StoreUserCredentialsService { get; }
    }
}
