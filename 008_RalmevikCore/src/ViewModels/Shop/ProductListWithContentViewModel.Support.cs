// The search result the screen keeps under its search provider's name: the shop's own result.
global using BloomReachProductSearchResult = Ralmevik.DTO.Salesforce.ProductSearchResult;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Shop;

/// <summary>
/// The loader and services the category screen calls, over the shop's own: its products come a
/// page at a time from ShopService for the category on top of the visited stack (or for the
/// searched text), as the product list loads them.
/// </summary>
public partial class ProductListWithContentViewModel
{
    private const int PageSize = 15;
    private const string DefaultSortId = "best-matches";

    private bool _isArchived;

    public ProductListWithContentViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
    {
        _aggregatedServices = aggregatedServices;
    }

    /// <summary>True once loading has failed: the screen then shows its error row.</summary>
    public bool IsArchived
    {
        get => _isArchived;
        set => SetProperty(ref _isArchived, value);
    }

    private ScreenNavigation AppNavigationService => new ScreenNavigation(this);

    private StoreManager _storeManager => new StoreManager(this);

    private CustomerManager _customerManager => new CustomerManager(this);

    private CustomerProductsService _customerProductsService => new CustomerProductsService(this);

    private IMessageHub MessengerHub => Messenger;

    private readonly ProductFilterSearch _filterViewModel = new ProductFilterSearch();
    private TotalProductsCellViewModel _productFilters;
    private CategoryCollectionCellViewModel _header;
    private bool _isOrderMode;
    private IMvxAsyncCommand _searchButtonCommand;
    private IMvxAsyncCommand _changeOrderMode;

    // What the iOS screen binds and maps, under the names it uses.

    /// <summary>The product rows loaded so far.</summary>
    public List<BaseCellViewModel> ProductListWithContent => CellViewModels;

    /// <summary>The bar with the number of products and the filter link.</summary>
    public TotalProductsCellViewModel ProductFilters => _productFilters;

    /// <summary>The subcategories of the category shown, or null where it has none.</summary>
    public CategoryCollectionCellViewModel Header => _header;

    /// <summary>The line under the rows: how many of the products are shown.</summary>
    public string FooterText => _currentSearchResult == null ? null : string.Format("{0} / {1}", CellViewModels?.Count ?? 0, _currentSearchResult.Total);

    public int ProductCount => _currentSearchResult?.Total ?? 0;

    public bool LoaderStatus => LoadDone;

    /// <summary>The search text the bar shows: the text searched, or the category's name.</summary>
    public ProductFilterSearch FilterViewModel => _filterViewModel;

    /// <summary>The search bar opens the product search (as the other shop screens do).</summary>
    public IMvxAsyncCommand SearchButtonCommand => _searchButtonCommand ??= new MvxAsyncCommand(() => ((IMvxAsyncCommand)OnEditingStartedCommand).ExecuteAsync());

    public IMvxAsyncCommand FilterCategory => FilterCommand;

    /// <summary>
    /// The order mode shows the products in the order they were picked: the filter and the
    /// store label give way to the Change button, which turns it back.
    /// </summary>
    public bool IsOrderMode
    {
        get => _isOrderMode;
        set
        {
            SetProperty(ref _isOrderMode, value);
            RaisePropertyChanged(nameof(ImageAngle));
            RaisePropertyChanged(nameof(BackgroundColor));
            RaisePropertyChanged(nameof(ClipsToBounds));
        }
    }

    public IMvxAsyncCommand ChangeOrderMode => _changeOrderMode ??= new MvxAsyncCommand(() =>
    {
        IsOrderMode = !IsOrderMode;
        return Task.CompletedTask;
    });

    /// <summary>The Change button's arrow: down (0) in the list, turned up (180) in order mode.</summary>
    public float ImageAngle => IsOrderMode ? 180f : 0f;

    public System.Drawing.Color BackgroundColor => IsOrderMode ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.White;

    public bool ClipsToBounds => !IsOrderMode;

    public System.Drawing.Color YourStoreLabelBackgroundColor => SelectedStore != null ? System.Drawing.Color.White : System.Drawing.Color.WhiteSmoke;

    /// <summary>Picking a subcategory, or "Recent" for the recently viewed ones where the shopper has a store.</summary>
    public CategorySelection OnCategorySelected => new CategorySelection(new CategoryPickCommand(OnCategoryPicked, id => id != "Recent" || SelectedStore != null));

    private async Task OnCategoryPicked(string categoryId)
    {
        if (categoryId == "Recent")
            return;
        var category = await ShopService.GetCategoryAsync(categoryId);
        if (category != null)
            await ShowSubcategoryAsync(category);
    }

    /// <summary>A subcategory goes on top of the visited ones, so Back returns to its parent.</summary>
    private Task ShowSubcategoryAsync(Category category)
    {
        SelectedCategory = category;
        ViewTitle = category.Name;
        return ExecuteAppeared(1);
    }

    /// <summary>A category pick and the command that makes it.</summary>
    public class CategorySelection
    {
        public CategorySelection(CategoryPickCommand command) => Command = command;

        public CategoryPickCommand Command { get; }
    }

    /// <summary>Picks the category of the id given, where it may be picked.</summary>
    public class CategoryPickCommand : System.Windows.Input.ICommand
    {
        private readonly Func<string, Task> _pick;
        private readonly Func<string, bool> _canPick;

        public CategoryPickCommand(Func<string, Task> pick, Func<string, bool> canPick)
        {
            _pick = pick;
            _canPick = canPick;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canPick(parameter as string);

        public async void Execute(object parameter)
        {
            if (CanExecute(parameter))
                await _pick(parameter as string);
        }
    }

    /// <summary>The text in the screen's search bar.</summary>
    public class ProductFilterSearch : MvvmCross.ViewModels.MvxNotifyPropertyChanged
    {
        private string _searchText;

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }
    }

    /// <summary>
    /// Loads page pageNo (the next page when none is given) of the current category's products,
    /// or of the searched text: page 1 replaces the rows, later pages add to them.
    /// </summary>
    private async Task ExecuteAppeared(int pageNo = 0)
    {
        var requestedPage = pageNo > 0 ? pageNo : currentPageNo + 1;
        try
        {
            LoadDone = false;

            // The category shown is the one on top of the visited stack; a newly selected one is
            // pushed, while Back has already popped back to its parent.
            if (!isBackPressed && SelectedCategory != null && (categoryStack.Count == 0 || categoryStack.Peek().Id != SelectedCategory.Id))
                categoryStack.Push(SelectedCategory);
            var category = categoryStack.Count > 0 ? categoryStack.Peek() : null;
            if (isBackPressed && category != null)
            {
                SelectedCategory = category;
                ViewTitle = category.Name;
            }
            isBackPressed = false;

            var sort = _currentFilter?.SelectedSortOption ?? _currentSearchResult?.SelectedSortingOption ?? _defaultSort?.Id ?? DefaultSortId;
            if (category != null)
                _currentSearchResult = await ShopService.GetProductsByCategoryAsync(category.Id, requestedPage, PageSize, sort, storeId);
            else
                _currentSearchResult = await ShopService.SearchProductsAsync(_currentFilter?.Query ?? _productSearch?.Query, sort, requestedPage, PageSize, _currentFilter?.SelectedRefinements, storeId);

            var cells = (_currentSearchResult?.Hits ?? new List<ProductSearchHit>())
                .Where(x => x.ProductType?.Bundle != true && x.ProductType?.Set != true)
                .Select(hit => (BaseCellViewModel)new ProductCellViewModel(NavigationService, hit, SelectedStore))
                .ToList();

            if (requestedPage == 1)
            {
                NoDataCellViewModel = cells.Any() ? BaseCellViewModel.Dummy : new EmptyStateCellViewModel(Strings.Oops_Client, Strings.NoProductsFound, Strings.Retry, "img_emptypool", RetryCommand);
                CellViewModels = cells;
                var subcategories = category?.Categories?.Where(c => c?.ShowInMobileAppMenu == true).ToList();
                _header = subcategories?.Any() == true ? new CategoryCollectionCellViewModel(subcategories, ShowSubcategoryAsync) : null;
                _productFilters = new TotalProductsCellViewModel(_currentSearchResult?.Total ?? 0) { OnFilterClick = FilterCommand };
                var rows = new List<BaseCellViewModel>();
                if (_header != null)
                    rows.Add(_header);
                rows.Add(_productFilters);
                rows.AddRange(cells.Any() ? cells : new List<BaseCellViewModel> { NoDataCellViewModel });
                ListItems = new ObservableCollection<BaseCellViewModel>(rows);
                _filterViewModel.SearchText = category?.Name ?? _productSearch?.Query;
            }
            else
            {
                CellViewModels = (CellViewModels ?? new List<BaseCellViewModel>()).Concat(cells).ToList();
                foreach (var cell in cells)
                    ListItems.Add(cell);
            }

            currentPageNo = requestedPage;
            await RaisePropertyChanged(nameof(ProductCount));
            await RaisePropertyChanged(nameof(FooterText));
            IsArchived = false;
            UpdateMarginToFooter();
        }
        catch (Exception e)
        {
            OnFetchError(e, requestedPage);
            if (requestedPage == 1)
                ListItems = new ObservableCollection<BaseCellViewModel> { ErrorCellViewModel };
        }
        finally
        {
            LoadDone = true;
            await RaisePropertyChanged(nameof(LoaderStatus));
        }
    }

    protected override async Task OnCategorySuggestionSelected(string categoryId)
    {
        var category = await ShopService.GetCategoryAsync(categoryId);
        if (category is null)
            return;

        categoryStack.Clear();
        SelectedCategory = category;
        ViewTitle = category.Name;
        await ExecuteAppeared(1);
    }

    protected override Task OnTextSuggestionSelected(string query)
    {
        categoryStack.Clear();
        SelectedCategory = null;
        _productSearch = ProductSearchParamter.QuerySearch(query);
        ViewTitle = query;
        return ExecuteAppeared(1);
    }

    protected override Task OnBrandSuggestionSelected(string brandName) => OnTextSuggestionSelected(brandName);

    /// <summary>Closing and the loading overlay, as this screen asks for them.</summary>
    private class ScreenNavigation
    {
        private readonly ProductListWithContentViewModel _screen;

        public ScreenNavigation(ProductListWithContentViewModel screen) => _screen = screen;

        public Task Close(ProductListWithContentViewModel viewModel) => _screen.NavigationService.Close(viewModel);

        public Task OpenLoading()
        {
            _screen.UserDialogs.ShowLoading();
            return Task.CompletedTask;
        }

        public Task CloseLoading()
        {
            _screen.UserDialogs.HideLoading();
            return Task.CompletedTask;
        }
    }

    /// <summary>The shopper's chosen store.</summary>
    private class StoreManager
    {
        private readonly ProductListWithContentViewModel _screen;

        public StoreManager(ProductListWithContentViewModel screen) => _screen = screen;

        public async Task<Store> GetSelectedStoreAsync()
        {
            var storeId = _screen.SessionProvider.GetMyStoreId();
            return string.IsNullOrEmpty(storeId) ? null : await _screen.StoreLocatorService.GetStoreAsync(storeId);
        }

        /// <summary>The chosen store read again from the server (null where none is chosen).</summary>
        public Task<Store> RefreshStoreListFromApi() => GetSelectedStoreAsync();
    }

    /// <summary>The signed-in customer of the session, or null for a guest.</summary>
    private class CustomerManager
    {
        private readonly ProductListWithContentViewModel _screen;

        public CustomerManager(ProductListWithContentViewModel screen) => _screen = screen;

        public Task<Customer> GetCustomerFromApiOrDatabaseAsync()
            => Task.FromResult(_screen.SessionProvider.HasSession ? _screen.SessionProvider.Session?.Customer : null);
    }

    /// <summary>The categories the shop lists for a store and customer.</summary>
    private class CustomerProductsService
    {
        private readonly ProductListWithContentViewModel _screen;

        public CustomerProductsService(ProductListWithContentViewModel screen) => _screen = screen;

        public Task<Category> GetProductSearchCategory(string categoryId, string storeId, string customerNo) => _screen.ShopService.GetCategoryAsync(categoryId);
    }
}

/// <summary>Asks the category filter text to go back to its default.</summary>
public class ResetCategoryFilterTextMessage : MvxMessage
{
    public ResetCategoryFilterTextMessage(object sender) : base(sender)
    {
    }
}

/// <summary>An error row: the message and what the shopper can do about it.</summary>
public class BaseErrorCellViewModel : EmptyStateCellViewModel
{
    public BaseErrorCellViewModel(string title, string subtitle) : base(title, subtitle, "img_emptypool")
    {
    }

    protected BaseErrorCellViewModel(string title, string actionButtonText, IMvxAsyncCommand actionButtonCommand)
        : base(title, null, actionButtonText, "img_emptypool", actionButtonCommand)
    {
    }
}

/// <summary>An error row with a button that tries again.</summary>
public class IconButtonErrorCellViewModel : BaseErrorCellViewModel
{
    public IconButtonErrorCellViewModel(string title, string actionButtonText, IMvxAsyncCommand actionButtonCommand)
        : base(title, actionButtonText, actionButtonCommand)
    {
    }
}

/// <summary>The placeholder row shown while products load.</summary>
public class BaseProductLoadingViewModel : LoadMoreCellViewModel
{
}

/// <summary>The row under a list, over the tab bar.</summary>
public class FooterCellViewModel : BaseCellViewModel
{
    public const int DefaultHeight = 60;
}

public static class DataHelper
{
    /// <summary>
    /// The space to leave under the rows so the last one clears the footer and the tab bar: the
    /// footer's height and the tab bar's (56 on Android, 76 elsewhere), as the shop screens keep.
    /// </summary>
    public static int CalculateSpacerMargin(List<BaseCellViewModel> cells)
        => FooterCellViewModel.DefaultHeight + (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? 56 : 76);
}

public static class ExceptionExtensions
{
    /// <summary>The message an error row gives when loading failed.</summary>
    public static string ErrorTip => Strings.Something_Went_Wrong;

    /// <summary>Hands the exception to the app's logger.</summary>
    public static void LogToCrashSight(this Exception e)
    {
        if (Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<ILogger>(out var logger))
            logger.Error(e);
    }
}

public static class FilterModelExtensions
{
    /// <summary>"Filter", with the number of refinements chosen: "Filter(2)".</summary>
    public static string FilterTitle(this FilterModel filter)
    {
        var count = filter?.SelectedRefinements?.Sum(r => r.Value?.Count ?? 0) ?? 0;
        return count > 0 ? $"{Strings.Filter}({count})" : Strings.Filter;
    }
}

/// <summary>The texts this screen names by key, read from the app's strings.</summary>
public class LocalizedTextSource
{
    public static LocalizedTextSource Instance { get; } = new LocalizedTextSource();

    public string GetText(string key) => Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;
}

/// <summary>The keys of the texts this screen shows: names of the app's strings.</summary>
public static class LocalizationKeys
{
    public const string Programs = nameof(Strings.Products);
    public const string SearchPrograms = nameof(Strings.Search);
    public const string TryAgainLater = nameof(Strings.Something_Went_Wrong);
    public const string ReloadTheScreen = nameof(Strings.Try_Again);
    public const string Reload = nameof(Strings.Retry);
}

public static class MessageHubExtensions
{
    /// <summary>Publishes the message to its subscribers; true once it has been handed to them.</summary>
    public static Task<bool> PublishAsync<TMessage>(this IMvxMessenger hub, TMessage message) where TMessage : MvxMessage
    {
        hub.Publish(message);
        return Task.FromResult(true);
    }
}
