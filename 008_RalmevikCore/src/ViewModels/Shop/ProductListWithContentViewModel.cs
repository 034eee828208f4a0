/*
 * Drives a product list screen that can drill down through categories. Prepare stores the search
 * parameter. Each ViewAppeared resets the list state, resolves the customer and the store (keeping
 * the store once found), loads the category named by the parameter to set the title, and then
 * requests page 1 through ExecuteAppeared. The retry, load-more, back and filter actions all lead
 * into ExecuteAppeared with a page number. OnFetchError decides whether a failure puts the screen
 * into its error state.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Diagnostics;
using System.Web;

namespace Ralmevik.Core.ViewModels.Shop;

using Debug = System.Diagnostics.Debug;

public partial class ProductListWithContentViewModel : BaseProductSearchViewModel, IMvxViewModel<ProductSearchParamter>
{
    #region Notifiable Properties
    #region Commands
    private IMvxAsyncCommand _retryCommand;
    /// <summary>
    /// Reloads the page that was current, so a failed first page or a failed later page is
    /// requested again by number.
    /// </summary>
    public IMvxAsyncCommand RetryCommand => _retryCommand ??= new MvxAsyncCommand(async () =>
    {
        await ExecuteAppeared(this.currentPageNo);
    });

    private IMvxAsyncCommand _backCommand;
    public IMvxAsyncCommand BackCommand => _backCommand ??= new MvxAsyncCommand(async () =>
    {
        // With two or more categories stacked, back returns to the parent by popping the top one
        // and reloading from page 1; with one, zero or a null stack the screen closes instead.
        if (categoryStack?.Count > 1)
        {
            isBackPressed = true;
            categoryStack.Pop();
            await this.ExecuteAppeared(1);
        }
        else
        {
            isBackPressed = false;
            await AppNavigationService.Close(this).ConfigureAwait(false);
        }
    });

    private IMvxAsyncCommand _filterCommand;
    public IMvxAsyncCommand FilterCommand => _filterCommand ??= new MvxAsyncCommand(async () =>
    {
    });

    private IMvxAsyncCommand _loadMoreCommand;
    /// <summary>
    /// Calls ExecuteAppeared with its default argument, so ExecuteAppeared chooses the page for the
    /// next batch rather than this command.
    /// </summary>
    public IMvxAsyncCommand LoadMoreCommand => _loadMoreCommand ??= new MvxAsyncCommand(async () =>
    {
        await ExecuteAppeared();
    });

    private IMvxAsyncCommand _callNeedHelpCommand;
    public IMvxAsyncCommand CallNeedHelpCommand => _callNeedHelpCommand ??= new MvxAsyncCommand(async () =>
    {
    });
    #endregion

    private string _filterTitle = LocalizedTextSource.Instance.GetText(LocalizationKeys.Programs);
    public string FilterTitle
    {
        get => _filterTitle;
        set => SetProperty(ref _filterTitle, value);
    }

    private List<BaseCellViewModel>? cellViewModels;
    public List<BaseCellViewModel>? CellViewModels
    {
        get => cellViewModels;
        set => SetProperty(ref cellViewModels, value);
    }

    private Category _selectedCategory;
    public Category SelectedCategory
    {
        get => _selectedCategory;
        set => SetProperty(ref _selectedCategory, value);
    }

    private int _spacerMargin;
    public int SpacerMargin
    {
        get => _spacerMargin;
        set => SetProperty(ref _spacerMargin, value);
    }

    private bool _loadDone;
    public bool LoadDone
    {
        get => _loadDone;
        set => SetProperty(ref _loadDone, value);
    }


    /// <summary>
    /// Both start as the shared Dummy cell; ViewAppeared resets NoDataCellViewModel to it and
    /// replaces ErrorCellViewModel on every appearance.
    /// </summary>
    public BaseCellViewModel NoDataCellViewModel { get; private set; } = BaseCellViewModel.Dummy;
    public BaseCellViewModel ErrorCellViewModel { get; private set; } = BaseCellViewModel.Dummy;
    public string SearchHintText { get => LocalizedTextSource.Instance.GetText(LocalizationKeys.SearchPrograms); }
    private string SearchType { get; set; }
    #endregion

    #region Properties
    private ProductSearchParamter? _productSearch;
    FilterModel _currentFilter;

    bool isBackPressed = false;
    private List<string> BloomReachPIdList;
    private int BloomReachProductCount = 0;
    private int BloomReachTotalProductCount = 0;
    private BloomReachProductSearchResult BloomReachProductSearchResult;
    private string blm = "";

    private DTO.Salesforce.Store _store;
    private string storeId;

    private ProductSearchSortingOption _defaultSort;
    private Stack<string>? _selectedParentCategoryIds = new Stack<string>();
    private Stack<Category> categoryStack = new Stack<Category>();
    private ProductSearchResult? _currentSearchResult;
    private int currentPageNo;
    bool isCalledFromSearchBarTap;
    bool isFromFilterView;
    private ProductSearchParamter _DefaultSearch;
    private IAggregatedServices _aggregatedServices;
    /// <summary>
    /// Static, so every instance of this view model shares this stack, and its contents outlive any
    /// one instance.
    /// </summary>
    private static Stack<string> _selectedContentAssert = new Stack<string>();

    #endregion

    #region Constructors

    /// <summary>
    /// MvvmCross calls this with the navigation parameter before the view appears; ViewAppeared
    /// later reads CategoryId from it.
    /// </summary>
    public void Prepare(ProductSearchParamter? parameter)
    {
        this._productSearch = parameter;
    }

    /// <summary>
    /// Being async void, callers cannot await it; exceptions inside the try are only written to
    /// debug output, and the finally closes the loading indicator opened above.
    /// </summary>
    public override async void ViewAppeared()
    {
        base.ViewAppeared();
        IsArchived = false;
        await AppNavigationService.OpenLoading();
        try
        {
            _currentSearchResult = null;

            this.LoadDone = false;
            this.NoDataCellViewModel = BaseCellViewModel.Dummy;
            this.IsArchived = false;

            Customer? customer = await _customerManager.GetCustomerFromApiOrDatabaseAsync();

            // The store is looked up only while _store is still null, so a found store is reused
            // on later appearances of this instance.
            if (_store == null)
            {
                // If no store is selected yet, the store list is refreshed from the API and the
                // selection is read again; if the refresh returns null, the store stays null and
                // so does storeId.
                this._store = (await _storeManager.GetSelectedStoreAsync()) ??
                     ((await _storeManager.RefreshStoreListFromApi()) != null ? (await _storeManager.GetSelectedStoreAsync()) : null);

                storeId = this._store?.Id;

            }

            this.ErrorCellViewModel = new BaseErrorCellViewModel(LocalizedTextSource.Instance.GetText(LocalizationKeys.TryAgainLater), LocalizedTextSource.Instance.GetText(LocalizationKeys.ReloadTheScreen));

            if (!String.IsNullOrEmpty(_productSearch.CategoryId))
            {
                // Published before the category is fetched; the returned value is not used.
                var request = await MessengerHub.PublishAsync(new ResetCategoryFilterTextMessage(this));

                Category? cat = await _customerProductsService.GetProductSearchCategory(_productSearch.CategoryId, storeId, customer?.CustomerNo);

                this.SelectedCategory = cat;

                // Push the category only when it is not already on the stack. Stack.Last() is the
                // bottom, oldest entry, not the top. A null cat is not pushed.
                if (cat != null && (_selectedParentCategoryIds == null || _selectedParentCategoryIds.Count == 0 || !_selectedParentCategoryIds.Last().Equals(cat.Id)))
                    _selectedParentCategoryIds.Push(cat.Id);

                if (this._selectedCategory != null)
                {
                    if (!string.IsNullOrEmpty(this._selectedCategory.Name))
                    {
                        this.ViewTitle = this._selectedCategory.Name;
                    }
                    else
                    {
                        this.ViewTitle = LocalizedTextSource.Instance.GetText(LocalizationKeys.Programs);
                    }
                }
            }
            await this.ExecuteAppeared(1);
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex);
        }
        finally
        {
            await AppNavigationService.CloseLoading();
        }
    }

    public void OnFetchError(Exception e, int requestedPage)
    {
        _ = AppNavigationService.CloseLoading();

        // True when the screen is already in its error state and the failed request was for a page
        // other than the current one, e.g. IsArchived true, currentPageNo 1, requestedPage 2.
        bool isInRetryAction = this.IsArchived && requestedPage != this.currentPageNo;

        var addresomeErr = new string[8] { "contentId", "Price_from", "Price_To", "sort", "refine", "brand_code", "object_id", "ObjectId" };
        // A message that names any of these query parameters is logged and the method returns
        // without touching IsArchived or the error cell.
        bool isContentAssertErr = addresomeErr.Any(k => e.Message.Contains(k));

        if (!isContentAssertErr)
        {

        }
        else
        {
            Debug.WriteLine(e.Message);
            e.LogToCrashSight();
            return;
        }

        // Reached only when the error is not a parameter error.
        this.IsArchived = true;
        if (isInRetryAction) return;

        // Only a failed first page swaps in an error cell with a reload button bound to
        // RetryCommand; failures on later pages only set the flag.
        if (requestedPage == 1)
        {
            this.ErrorCellViewModel = new IconButtonErrorCellViewModel(ExceptionExtensions.ErrorTip, LocalizedTextSource.Instance.GetText(LocalizationKeys.Reload), RetryCommand);
        }
    }

    private void OnFilter(FilterModel? result)
    {
        // A null result leaves the current filter and title unchanged and triggers no reload.
        if (result == null) return;
        _currentFilter = result;
        FilterTitle = result.FilterTitle();
        // Not awaited, so OnFilter returns before the reload finishes and any exception from it is
        // not observed here.
        _ = ExecuteAppeared();
    }
    #endregion

    private void UpdateMarginToFooter()
    {
        // cells is the same list object as cellViewModels, so RemoveAll strips the loading
        // placeholders in place without raising a change notice for CellViewModels.
        List<BaseCellViewModel> cells = this.cellViewModels;
        cells?.RemoveAll(c => c.GetType() == typeof(BaseProductLoadingViewModel));

        this.SpacerMargin = DataHelper.CalculateSpacerMargin(cellViewModels);
        // The footer height is taken out of the spacer; a margin smaller than the footer becomes
        // 0, so this step never sets SpacerMargin negative.
        if (this._spacerMargin >= FooterCellViewModel.DefaultHeight)
        {
            this.SpacerMargin = this._spacerMargin - FooterCellViewModel.DefaultHeight;
        }
        else
        {
            this.SpacerMargin = 0;
        }
    }

    ProductCollectionCellViewModel productCollection;
}
