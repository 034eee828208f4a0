/*
 * Runs a paged product list for a category, brand, text or filter search, and rebuilds the whole
 * list each time the search changes. RefreshViewAsync creates a new paginated collection over this
 * view model, which supplies its pages through LoadPageAsync and GetCellViewModelsAsync. The
 * collection holds an optional subcategory carousel for category searches, then a count row, then
 * the first page of products. LoadPageAsync picks the service call by search type and keeps the
 * result in _currentSearchResult, which the sort choice, the filter title and the filter screen
 * all read. Drilling into a subcategory pushes its parent id onto a stack, so Back walks back up
 * before it closes the view.
 */
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ProductsListViewModel : BaseProductSearchViewModel, IPaginatedListViewModel<ProductSearchHit>, IMvxViewModel<ProductSearchParamter>
    {
        public ProductsListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            // Both empty-state cells retry through RetryCommand, which rebuilds the whole list
            // instead of reloading one page.
            NoDataCellViewModel = new EmptyStateCellViewModel(Strings.Oops_Client, Strings.NoProductsFound, Strings.Retry,
                                                 "img_emptypool", RetryCommand);
            ErrorCellViewModel = new EmptyStateCellViewModel(Strings.Oops_Server, Strings.Something_Went_Wrong, Strings.Retry,
                                                 "img_emptypool", RetryCommand);
            FilterTitle = Strings.Filter;
        }

        private IMvxAsyncCommand _retryCommand;

        public IMvxAsyncCommand RetryCommand
        {
            get
            {
                // Created once and then reused, so the empty-state cells built in the constructor
                // hold the same command instance that bindings get.
                return _retryCommand ?? (_retryCommand = new MvxAsyncCommand(() => RefreshViewAsync()));
            }
        }

        private IMvxAsyncCommand _backCommand;
        public IMvxAsyncCommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new MvxAsyncCommand(OnBackPressed)); }
        }

        private IMvxAsyncCommand _filterCommand;
        public IMvxAsyncCommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxAsyncCommand(OnFilterPressed));

        private string _filterTitle;
        public string FilterTitle
        {
            get
            {
                return _filterTitle;
            }
            set
            {
                SetProperty(ref _filterTitle, value);
            }
        }

        public BaseCellViewModel NoDataCellViewModel { get; private set; }
        public BaseCellViewModel ErrorCellViewModel { get; private set; }
        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } =
            new LoadMoreCellViewModel { BackgroundColor = Constants.Colors.White };


        ProductSearchParamter _productSearch;
        /// <summary>
        /// The fallback sort when no result has loaded yet, or when the result's selected sort id
        /// matches none of its sort options.
        /// </summary>
        ProductSearchSortingOption _defaultSort = new ProductSearchSortingOption { Id = "best-matches", Label = "Best Matches" };
        FilterModel _currentFilter;
        ProductSearchResult _currentSearchResult;
        /// <summary>
        /// Holds one parent category id per subcategory drill-down. Back pops from it, and any new
        /// suggestion clears it.
        /// </summary>
        Stack<string> _selectedParentCategoryIds = new Stack<string>();

        public string SearchHintText => Strings.Search;

        private string _searchText;
        /// <summary>The text in the list's search bar: a text search's query until the shopper types.</summary>
        public string SearchText
        {
            // Text the shopper has typed takes priority. Until then only text searches show their
            // query, and every other search type shows null.
            get => _searchText ?? (_productSearch?.SearchType == SearchSuggestionEnum.Text ? _productSearch.Query : null);
            set => SetProperty(ref _searchText, value);
        }

        public void Prepare(ProductSearchParamter parameter)
        {
            base.Prepare();
            // The parameter's Title is read on the next line, so a null parameter throws here.
            _productSearch = parameter;
            ViewTitle = _productSearch.Title;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RefreshViewAsync();
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await BindStoreName();
        }

        protected override Task ReloadDataAsync()
        {
            return RefreshViewAsync();
        }

        protected Task RefreshViewAsync()
        {
            return GetFromApi(async () =>
            {
                // A new collection on every refresh, so pages and cells from the previous search
                // are dropped rather than merged.
                var items = new PaginatedObservableCollection<ProductSearchHit>(this, 15,
                                                                                1, true);
                //show collection 
                if(_productSearch?.SearchType == SearchSuggestionEnum.Category)
                {
                    var category = await ShopService.GetCategoryAsync(_productSearch.Query);
                    // Only subcategories flagged ShowInMobileAppMenu go into the carousel. If none
                    // qualify, no carousel row is added, and search types other than category skip
                    // this lookup entirely.
                    if(category != null && category.Categories.IsNotNullOrEmpty())
                    {
                        var collectionModel = category.Categories
                                                     .Where(c => c?.ShowInMobileAppMenu == true)
                                                     .ToList();
                        if (collectionModel.Any())
                        {
                            items.Add(new CategoryCollectionCellViewModel(collectionModel, OnSubcategorySelected));
                        }
                    }
                }

                // The count is read before any page has loaded and is set again once the first
                // page arrives. Its filter link opens the filters.
                TotalProductsCellViewModel totalProductsCell = new TotalProductsCellViewModel(items.TotalCount) { OnFilterClick = FilterCommand };
                items.Add(totalProductsCell);

                // The new collection is assigned to ListItems only after the first page is
                // awaited, so the view switches straight from the old list to a loaded one.
                await items.LoadMoreAsync();
                totalProductsCell.SetCount(items.TotalCount);

                // Subcategory, back and filter paths replace _productSearch, so the title and the
                // SearchText fallback are raised again here to match it.
                ViewTitle = _productSearch.Title;
                RaisePropertyChanged(nameof(SearchText));
                ListItems = items;

                await BindStoreName();
            });
        }

        public async Task<IPaginationInfo<ProductSearchHit>> LoadPageAsync(int pageNumber, int pageSize)
        {
            // Later pages reuse the sort that the previous page's result reports. The first load
            // uses best-matches.
            var option = GetCurrentSort();
            var storeId = SessionProvider.GetMyStoreId();

            switch (_productSearch.SearchType)
            {
                case SearchSuggestionEnum.Category:
                    _currentSearchResult = await ShopService.GetProductsByCategoryAsync(_productSearch.Query, pageNumber, pageSize, option.Id, storeId);
                    break;
                case SearchSuggestionEnum.Brand:
                    _currentSearchResult = await ShopService.GetProductsByBrandAsync(_productSearch.Query, pageNumber, pageSize, option.Id, storeId);
                    break;
                // Filter searches take their sort and refinements from _currentFilter, which the
                // filter screen sets through OnFilter, instead of GetCurrentSort.
                case SearchSuggestionEnum.Filter:
                    _currentSearchResult = await ShopService.SearchProductsAsync(_productSearch.Query, _currentFilter.SelectedSortOption,
                                                          pageNumber, pageSize, _currentFilter.SelectedRefinements, storeId);
                    break;
                default:
                    _currentSearchResult = await ShopService.SearchProductsAsync(_productSearch.Query, option.Id, pageNumber, pageSize,
                                                         storeId: storeId);
                    break;
            }

            // With 2 refinements selected the title becomes "Filter(2)". With none it is the plain
            // label.
            var refinementCount = _currentSearchResult.GetSelectedRefinementCount();

            FilterTitle = refinementCount > 0 ? $"{Strings.Filter}({refinementCount})" : Strings.Filter;
            return new PaginationInfo<ProductSearchHit>
            {
                PageStartIndex = pageNumber,
                PageTotal = pageSize,
                Items = _currentSearchResult.Hits.Where(x => x.ProductType?.Bundle != true && x.ProductType?.Set != true).ToList(),
                TotalResults = _currentSearchResult.Total,
            };
        }

        public Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<ProductSearchHit> response)
        {
            return Task.FromResult(new List<BaseCellViewModel>(response.Items.Select(r => new ProductCellViewModel(NavigationService, r, SelectedStore))));
        }

        public void OnFetchError(Exception e, int requestedPage)
        {
            // Only a first-page failure replaces the list with the error cell. Failures on later
            // pages leave the rows already loaded in place.
            if (requestedPage == 1)
            {
                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel> { ErrorCellViewModel };
            }
        }

        private Task OnSubcategorySelected(Category arg)
        {
            // The parent is pushed before the search switches, so Back reloads the category that
            // holds the one that was tapped.
            _selectedParentCategoryIds.Push(arg.ParentCategoryId);
            _productSearch = ProductSearchParamter.CategorySearch(arg);
            return RefreshViewAsync();
        }

        private ProductSearchSortingOption GetCurrentSort()
        {
            // A null result or an empty selection gives the default. A selected id missing from
            // SortingOptions also falls back to it.
            if (string.IsNullOrEmpty(_currentSearchResult?.SelectedSortingOption))
            {
                return _defaultSort;
            }

            return _currentSearchResult.SortingOptions?.FirstOrDefault(x => x.Id.Equals(_currentSearchResult.SelectedSortingOption)) ?? _defaultSort;
        }

        /// <summary>
        /// Reads the current result, so it does nothing until at least one page has loaded.
        /// </summary>
        private async Task OnFilterPressed()
        {
            if (_currentSearchResult == null)
            {
                return;
            }

            var parameter = new FilterParameter
            {
                Refinements = _currentSearchResult.Refinements,
                SortOptions = _currentSearchResult.SortingOptions,
                SelectedRefinements = _currentSearchResult.SelectedRefinements,
                SelectedSortOption = GetCurrentSort(),
                Callback = OnFilter,
                InitialTotalItems = _currentSearchResult.Total,
                MyStore = SelectedStore,
            };

            // Only text and filter searches pass a query to the filter screen. Category and brand
            // searches leave it unset.
            if (_productSearch.SearchType == SearchSuggestionEnum.Text)
            {
                parameter.Query = _productSearch.Query;
            }

            if (_productSearch.SearchType == SearchSuggestionEnum.Filter)
            {
                parameter.Query = _currentFilter?.Query;
            }

            // A true result means filters were applied. The query and refinements are then read
            // from _currentFilter, which the OnFilter callback fills in.
            var isRefreshed = await NavigationService.Navigate<ProductFilterViewModel, FilterParameter, bool>(parameter);

            if (isRefreshed)
            {
                // Switching to a filter search keeps the current title and makes LoadPageAsync use
                // _currentFilter for its sort and refinements.
                _productSearch = ProductSearchParamter.FilterSearch(ViewTitle);
                _productSearch.Query = _currentFilter.Query;
                await RefreshViewAsync();
            }
        }

        private void OnFilter(FilterModel result)
        {
            _currentFilter = result;
        }

        private async Task OnBackPressed()
        {
            // An empty stack means no drill-down is left to undo, so Back closes the view.
            if (!_selectedParentCategoryIds.Any())
            {
                await NavigationService.Close(this);
                return;
            }

            // The parent category is fetched again so it can rebuild its search parameter and its
            // carousel.
            string searchCategoryId = _selectedParentCategoryIds.Pop();
            var category = await ShopService.GetCategoryAsync(searchCategoryId);
            _productSearch = ProductSearchParamter.CategorySearch(category);
            await RefreshViewAsync();
        }

        protected override async Task OnCategorySuggestionSelected(string categoryId)
        {
            var categoryModel = await ShopService.GetCategoryAsync(categoryId);

            if (categoryModel is null)
            {
                return;
            }

            _productSearch = ProductSearchParamter.CategorySearch(categoryModel);
            // A suggestion starts a new search root, so the drill-down history is cleared and Back
            // then closes the view.
            _selectedParentCategoryIds.Clear();
            await RefreshViewAsync();
        }

        protected override Task OnBrandSuggestionSelected(string brandName)
        {
            _productSearch = ProductSearchParamter.BrandSearch(brandName);
            _selectedParentCategoryIds.Clear();
            return RefreshViewAsync();
        }

        protected override Task OnTextSuggestionSelected(string query)
        {
            _productSearch = ProductSearchParamter.QuerySearch(query);
            _selectedParentCategoryIds.Clear();
            return RefreshViewAsync();
        }
    }
}
