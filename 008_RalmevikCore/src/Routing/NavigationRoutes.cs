using MvvmCross.Navigation;
using Ralmevik.Core.Routing.Facades;
using Ralmevik.Core.Tools.Constants;

// The deep links (Settings.DeepLinkUrl, opened by MainViewModel.OpenDeepLinkCommand) and the
// routing facades that build their view-model requests.
[assembly: MvxNavigation(typeof(PerksRoutingFacade), NavigationUrls.PERKS)]
[assembly: MvxNavigation(typeof(MemeberDealsRoutingFacade), NavigationUrls.MEMBERDEALS)]
[assembly: MvxNavigation(typeof(MaintenanceRemindersRoutingFacade), NavigationUrls.MAINTENANCE_REMINDERS)]
[assembly: MvxNavigation(typeof(ProductsRoutingFacade), NavigationUrls.PRODUCT)]
[assembly: MvxNavigation(typeof(ProductsRoutingFacade), NavigationUrls.PRODUCT_BRAND)]
[assembly: MvxNavigation(typeof(ProductsRoutingFacade), NavigationUrls.PRODUCT_CATEGORY)]
[assembly: MvxNavigation(typeof(AccublueWaterTestRoutingFacade), NavigationUrls.ACCUBLU_WATER_TEST)]
[assembly: MvxNavigation(typeof(AccublueWaterTestRoutingFacade), NavigationUrls.TEST_WATER)]
