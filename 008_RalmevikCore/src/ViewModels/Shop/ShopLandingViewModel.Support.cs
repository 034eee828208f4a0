/*
 * Supplies the members ShopLandingViewModel uses but does not declare: fields, commands,
 * suggestion handlers, small helpers and string tables, plus a ShopLandingServices adapter that
 * answers the page's service calls from the aggregated services. The adapter is reached through
 * extension properties on IAggregatedServices that build a new instance on every read. Because of
 * that, the categories and the cached preferred store live in static fields shared by all
 * instances. ShopLanding must run before the synchronous reads: it loads the categories and, when
 * a My Store id exists, fetches and caches that store for GetPreferedStore.
 * ShopByCategoryViewModel gets two navigation parameter types that both open its category search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO.Salesforce;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.Shop
{
    /// <summary>
    /// What the landing page calls and does not hold, from its callers. Its services are the
    /// tree's own under other names (ShopLandingServices: ShopService, StoreLocatorService,
    /// OrdersService, SessionProvider), its suggestion handlers ShopTabViewModel's.
    /// </summary>
    public partial class ShopLandingViewModel
    {
        readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        readonly string _vendor = null;
        readonly int _delay = 0;
        string _selectedOrderId;
        bool _isShopOpen = true;
        /// <summary>
        /// True only when the static category list holds at least one entry; a null list compares
        /// as false, so until categories load the store counts as offline.
        /// </summary>
        bool _isCategoriesOpen => ShopLandingServices.Categories?.Count > 0;
        bool _storeOffline => !_isCategoriesOpen;
        /// <summary>
        /// Read from Xamarin.Essentials on each access, so it reflects the current network state,
        /// not the state at construction.
        /// </summary>
        bool _internet => Connectivity.NetworkAccess == NetworkAccess.Internet;
        readonly IMvxAsyncCommand<BaseCellViewModel> _checkOrderStatusCommand;
        readonly IMvxAsyncCommand<BaseCellViewModel> _goToRateAndShareCommand;

        ShopLandingViewModel CoreMethods => this;
        /// <summary>
        /// Every read builds a fresh ShopLandingServices through the SalesForceStoreService
        /// extension; only its static fields persist between reads.
        /// </summary>
        ShopLandingServices _storeService => _aggregatedServices.SalesForceStoreService;

        /// <summary>
        /// Write-only: each assignment replaces ListItems with a new collection built from the
        /// list, rather than changing the existing one.
        /// </summary>
        List<BaseCellViewModel> Items { set => ListItems = new ObservableCollection<BaseCellViewModel>(value); }

        public ShopLandingViewModel(IAggregatedServices services) : base(services)
        {
            _aggregatedServices = services;
            ViewTitle = Strings.ShopRalmevik;
            _affirmInteraction = new MvxInteraction<double>();
            _selectMyStoreCommand = new MvxAsyncCommand(() => NavigationService.Navigate<SelectMyStoreLocatorViewModel>());
            _goToStoreLocatorCommand = new MvxAsyncCommand<BaseCellViewModel>(_ => NavigationService.Navigate<StoreLocatorTabViewModel>());
            _callNeedHelpCommand = new MvxAsyncCommand(() => UserDialogs.AlertAsync(AppStrings.PhoneNumberForNeedHelp, AppStrings.NeedHelp));
            // Clears _loadDone before calling ViewAppeared so the appear logic treats the page as
            // not loaded and runs its load again; the command completes when ViewAppeared returns.
            _reloadpageCommand = new MvxAsyncCommand(async () => { _loadDone = false; ViewAppeared(); await Task.CompletedTask; });
            _checkOrderStatusCommand = new MvxAsyncCommand<BaseCellViewModel>(_ => NavigationService.Navigate<StoreLocatorTabViewModel>());
        }

        protected override async Task OnCategorySuggestionSelected(string categoryId)
        {
            // A category id that resolves to null opens nothing; otherwise the product list opens
            // on a category search.
            var category = await ShopService.GetCategoryAsync(categoryId);
            if (category != null)
                await NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.CategorySearch(category));
        }

        protected override Task OnTextSuggestionSelected(string query)
            => NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch(query));

        protected override Task OnBrandSuggestionSelected(string brandName)
            => NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.BrandSearch(brandName));

        /// <summary>
        /// Pops the navigation stack back to its root through a presentation hint; the returned
        /// bool comes from the presenter.
        /// </summary>
        Task<bool> ClearNavigationStackFluent() => NavigationService.ChangePresentation(new MvxPopToRootPresentationHint());

        /// <summary>
        /// Only the first button label is used, as the alert's OK text; an empty array gives a null
        /// label, and a null array throws.
        /// </summary>
        Task DisplayAlert(string title, string message, string[] buttons) => UserDialogs.AlertAsync(message, title, buttons.FirstOrDefault());

        /// <summary>Reloads the store the customer picked as My Store.</summary>
        Task DeviceValidateRetry() => SetStoreAsync();

        /// <summary>
        /// Both reload the store the same way SetStoreAsync does, whatever flag is passed.
        /// </summary>
        Task ValidateLocationForStores(bool askForLocation) => SetStoreAsync();

        /// <summary>Core holds no app-rating prompt.</summary>
        Task RateValidation() => Task.CompletedTask;

        /// <summary>The alert in MessaageOnError tells of a lost connection.</summary>
        Task<bool> HasAlert(string orderId) => Task.FromResult(!_internet);

        /// <summary>
        /// A single search cell whose command runs OnEditingStartedCommand synchronously and
        /// completes at once; its other constructor arguments are null or 0.
        /// </summary>
        IEnumerable<BaseCellViewModel> BuildSearchBarForShopLanding()
            => new[] { new ProductSearchViewCellViewModel(new MvxAsyncCommand(() => { OnEditingStartedCommand.Execute(null); return Task.CompletedTask; }), null, null, null, null, 0) };

        /// <summary>
        /// Always the one shop-online row, for any vendor, store id or flag.
        /// </summary>
        List<BaseCellViewModel> BuildHomeSidebar(string vendor, string preferedStoreId, bool shop)
            => new ShopHomeCellBuilder().WithShopOnline(preferedStoreId).Build();

        /// <summary>
        /// Text names the page uses: most map to localized Strings, the rest are fixed English
        /// constants.
        /// </summary>
        static class AppStrings
        {
            public static string InformationAlert => Strings.Information;
            public static string StorageStockOffline => Strings.Something_Went_Wrong;
            public static string DialogOk => Strings.OK;
            public static string Shop => Strings.Shop;
            public static string GermPackPartnerUrl => null;
            public const string CheckOrderStatus = "Check order status";
            public static string NeedHelp => Strings.Need_Help;
            public static string NeedHelpLong => Strings.Need_Help_Subtext;
            public const string PhoneNumberForNeedHelp = "1-800-000-0000";
            public static string NeedHelpDetailLong => Strings.Need_Help_Subtext;
            public const string TopSideBarTitle = "Shop online and in the app";
            public const string ShopOnlineAndApp = "Shop online and app";
            public const string NewProducts = "New products";
            public static string NoInternetConnection => Strings.No_Internet_Connection;
            public static string AlertNoInternetConnection => Strings.No_Internet_Connection;
            public const string ShopBlog = "Shop blog";
            public const string CareerLink = "Careers";
            public const string StoreUpdates = "Store updates";
            public static string DialogContact => Strings.Contact;
        }

        /// <summary>
        /// Fixed key names for stored landing-page data; the class holds names only.
        /// </summary>
        static class StaticStrings
        {
            public const string ArchivedShopStoreLocations = "ArchivedShopStoreLocations";
            public const string ArchivedShopCategories = "ArchivedShopCategories";
            public const string ArchivedNewProduct = "ArchivedNewProduct";
        }

        static class SystemSettings
        {
            public const string HomeNewProductsTileExpanded = "HomeNewProductsTileExpanded";
        }
    }

    /// <summary>
    /// The shop services the landing page names, joined onto the tree's: the preferred store is My
    /// Store (SessionProvider) read through StoreLocatorService, orders are the customer's through
    /// OrdersService, categories and products come from ShopService. The preload keeps the
    /// categories and the preferred store for the synchronous reads.
    /// </summary>
    public class ShopLandingServices
    {
        /// <summary>
        /// Static so the cache survives the new instance each extension read creates; it holds the
        /// store last fetched by ValidateStore, which may be null.
        /// </summary>
        static Store _preferedStore;
        /// <summary>
        /// Static and internal: ShopLandingViewModel reads it directly, and StorageOnline replaces
        /// it but keeps the previous list when loading fails.
        /// </summary>
        internal static List<Category> Categories;
        readonly IAggregatedServices _services;

        public ShopLandingServices(IAggregatedServices services) => _services = services;

        public string PreferedStoreId => GetPreferedStoreId();

        /// <summary>
        /// Read from the session on every call, not cached.
        /// </summary>
        public string GetPreferedStoreId() => _services.SessionProvider.GetMyStoreId();

        /// <summary>
        /// Returns the cached store only while its id still equals the current My Store id. After
        /// the customer picks another store this gives null until ValidateStore runs for the new
        /// id, and with no cache it gives null.
        /// </summary>
        public Store GetPreferedStore() => _preferedStore?.Id == GetPreferedStoreId() ? _preferedStore : null;

        public ShopLandingServices GetUserInfo() => this;

        public async Task<bool> ValidateStore(string storeId)
        {
            // Overwrites the cache even with null, so an id that resolves to no store clears the
            // previous store.
            _preferedStore = await _services.StoreLocatorService.GetStoreAsync(storeId);
            return _preferedStore != null;
        }

        public async Task ShopLanding(Func<bool, Task> validateLocationForStores)
        {
            // Categories load first; the preferred store is then fetched only when a My Store id
            // exists.
            await StorageOnline(CancellationToken.None);
            if (!string.IsNullOrEmpty(GetPreferedStoreId()))
                await ValidateStore(GetPreferedStoreId());
        }

        public async Task StorageOnline(CancellationToken token)
        {
            // Failures are logged and swallowed, leaving Categories as they were, which is null
            // after a failed first load.
            try { Categories = await _services.ShopService.GetShopCategoriesAsync(); }
            catch (Exception e) { Log(e); }
        }

        /// <summary>
        /// Never null: an empty list before a successful load.
        /// </summary>
        public List<Category> GetAllCategories() => Categories ?? new List<Category>();

        /// <summary>The stores around the preferred store's postal code (the store search needs one); none without it.</summary>
        public async Task<List<Store>> GetAllStores()
        {
            // Depends on GetPreferedStore, so without a cached store matching My Store the search
            // is skipped and the list is empty.
            var postalCode = GetPreferedStore()?.PostalCode;
            if (string.IsNullOrEmpty(postalCode))
                return new List<Store>();
            // A null response or null Data also gives an empty list.
            return (await _services.StoreLocatorService.GetStoresAsync(postalCode: postalCode))?.Data ?? new List<Store>();
        }

        public Task<List<Store>> GetStoreLocations() => GetAllStores();

        public async Task<List<Order>> GetOrders(List<OrderStatusEnum> status)
        {
            // Without a session or a customer id no request is made and the list is empty.
            if (!_services.SessionProvider.HasSession || _services.SessionProvider.Session?.CustomerId == null)
                return new List<Order>();
            // The status list is passed on as given, null included; a null response or null Items
            // gives an empty list.
            return (await _services.OrdersService.GetOrdersListAsync(_services.SessionProvider.Session.CustomerId, status: status))?.Items ?? new List<Order>();
        }

        public async Task<List<OrderStatusEnum>> GetOrderInProgressStatus()
            => (await GetOrders(null)).Select(o => o.Status).Where(s => s == OrderStatusEnum.New || s == OrderStatusEnum.Open).Distinct().ToList();

        /// <summary>
        /// Compares only the first order's status; with no orders the null result never equals a
        /// status, so the answer is false.
        /// </summary>
        public async Task<bool> FirstOrderExpanded(OrderStatusEnum status) => (await GetOrders(null)).FirstOrDefault()?.Status == status;

        /// <summary>No advertisement service: no banner.</summary>
        public Task<string> GetLowesAdvertisementAsync() => Task.FromResult<string>(null);

        public async Task<List<BaseCellViewModel>> GetNewProducts()
        {
            // Runs a search with no query, limited to eight hits; each product cell is given the
            // preferred store as cached at that moment, which may be null.
            var result = await _services.ShopService.SearchProductsAsync(null, pageSize: 8);
            return (result?.Hits ?? new List<ProductSearchHit>())
                .Select(h => (BaseCellViewModel)new ProductCellViewModel(_services.NavigationService, h, GetPreferedStore())).ToList();
        }

        public Task<List<BaseCellViewModel>> GetMobileNewProducts() => GetNewProducts();

        public void Log(Exception e) => _services.Logger.Error(e);

        public Task Toast(string message)
        {
            _services.UserDialogs.Toast(message);
            return Task.CompletedTask;
        }

        public async Task<string> AlertAsync(string message, string title, bool disableInternetReachOption, string[] buttons)
            => await _services.UserDialogs.ConfirmAsync(message, title, buttons.FirstOrDefault(), Strings.OK) ? buttons.FirstOrDefault() : null;
    }

    /// <summary>The names another version gave the services, the store id and the order statuses.</summary>
    public static class ShopLandingNames
    {
        /// <summary>
        /// C# extension members: each name yields a new ShopLandingServices over the same services,
        /// so they differ only in name, and their shared state is the static fields.
        /// </summary>
        extension(IAggregatedServices services)
        {
            public ShopLandingServices UserService => new ShopLandingServices(services);
            public ShopLandingServices SalesForceStoreService => new ShopLandingServices(services);
            public ShopLandingServices SalesForceOrderService => new ShopLandingServices(services);
            public ShopLandingServices SalesForceHomeService => new ShopLandingServices(services);
            public ShopLandingServices SalesForceProductService => new ShopLandingServices(services);
            public ShopLandingServices MobileStorageService => new ShopLandingServices(services);
            public ShopLandingServices PreLoadViewService => new ShopLandingServices(services);
            public ShopLandingServices AdvertisementService => new ShopLandingServices(services);
            public ShopLandingServices SecureStorageService => new ShopLandingServices(services);
            public ShopLandingServices LoggingService => new ShopLandingServices(services);
            public ShopLandingServices UserDialogsService => new ShopLandingServices(services);
        }

        extension(Store store)
        {
            // UUID is the store's Id.
            public string UUID => store.Id;
        }

        /// <summary>
        /// Static extension members on the enum type itself, so OrderStatusEnum.OrderInProgress
        /// reads as Open and OrderStatusEnum.ThankYou as Completed.
        /// </summary>
        extension(OrderStatusEnum)
        {
            public static OrderStatusEnum OrderInProgress => OrderStatusEnum.Open;
            public static OrderStatusEnum ThankYou => OrderStatusEnum.Completed;
        }

        /// <summary>A category link is the Category search type with the category id as query.</summary>
        extension(ShopDeepLinkParameter parameter)
        {
            public GoInShopCategory GoInShopCategory => null;
            // Only the Category search type yields an id; any other type yields null, and
            // GoInShopCategory and CategoryName are always null.
            public string ProductCategoryId => parameter.DeepLinkSearchType == SearchSuggestionEnum.Category ? parameter.DeepLinkSearchQuery : null;
            public string CategoryName => null;
        }
    }

    /// <summary>The category a shop link opens in ShopByCategoryViewModel.</summary>
    public class GoInShopCategory : ShopCategorySearchOptions
    {
    }

    public class CategoryHubDeepLinkParameter : ShopCategorySearchOptions
    {
        /// <summary>
        /// The parent category carries only the id and name from the link; no other Category fields
        /// are filled.
        /// </summary>
        public CategoryHubDeepLinkParameter(string categoryId, string categoryName)
            => ParentCategory = new Category { Id = categoryId, Name = categoryName };
    }

    /// <summary>Opens ShopByCategoryViewModel on the category a link names.</summary>
    public partial class ShopByCategoryViewModel : IMvxViewModel<GoInShopCategory>, IMvxViewModel<CategoryHubDeepLinkParameter>
    {
        /// <summary>
        /// Set by whichever Prepare overload navigation calls; both parameter types derive from
        /// ShopCategorySearchOptions.
        /// </summary>
        ShopCategorySearchOptions _options;

        public void Prepare(GoInShopCategory parameter) => _options = parameter;

        public void Prepare(CategoryHubDeepLinkParameter parameter) => _options = parameter;

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so _options is set here when a parameter was
        /// passed; without one, only the base initialization runs.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (_options != null)
                await SearchCategories(_options);
        }
    }
}
