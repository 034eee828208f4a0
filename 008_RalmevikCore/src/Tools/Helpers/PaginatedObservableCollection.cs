/*
 * Backs an infinite list: each LoadMoreAsync call asks the weakly referenced view model for the
 * next page, appends its cell view models and, while pages remain, a trailing load-more cell. An
 * empty result replaces the contents with the no-data cell, and a failed later page swaps the
 * load-more cell for a retry cell that calls RetryPageAsync to fetch that page again. Once the
 * view model is collected, every method does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Paginated ObservableCollection class used to provide Infinite List functionality
    /// </summary>
    public class PaginatedObservableCollection<TDto> : MvxObservableCollection<BaseCellViewModel>, IPaginatedObservableCollection
    {
        #region -- Private Variables --

        private readonly int _pageSize;
        private int _currentPageIndex; // Page Zero means no page has been fetched

        private BaseCellViewModel _pageFetchErrorCellViewModel;

        private bool _handlePageFetchError;

        private readonly WeakReference<IPaginatedListViewModel<TDto>> _viewModelWeakRef;

        #endregion

        #region -- Public Properties --

        public int TotalCount { get; private set; }

        /// <summary>
        /// Rounds up: 45 results with a page size of 20 give 3 pages.
        /// </summary>
        private int _totalPages => (int)Math.Ceiling(TotalCount / (float)_pageSize);

        #endregion

        #region -- Constructor --

        public PaginatedObservableCollection(IPaginatedListViewModel<TDto> viewModel, int pageSize, int startPage = 1, bool handlePageFetchError = true)
        {
            _viewModelWeakRef = new WeakReference<IPaginatedListViewModel<TDto>>(viewModel);
            _pageSize = pageSize;
            _handlePageFetchError = handlePageFetchError;

            _pageFetchErrorCellViewModel = new PageFetchErrorCellViewModel(RetryPageAsync);

            // Stored one below startPage because LoadMoreAsync increments before fetching; the
            // default 1 stores 0, so page 1 is fetched first.
            _currentPageIndex = startPage = startPage - 1;
        }

        #endregion

        #region -- Public Methods --

        public async Task RetryPageAsync()
        {
            if (_viewModelWeakRef.TryGetTarget(out var viewModel))
            {
                // Steps back so the following LoadMoreAsync refetches the page that failed.
                _currentPageIndex--;

                Remove(_pageFetchErrorCellViewModel);

                Add(viewModel.LoadMoreCellViewModel);

                await LoadMoreAsync();
            }
        }

        public async Task LoadMoreAsync()
        {
            try
            {
                if (_viewModelWeakRef.TryGetTarget(out var viewModel))
                {
                    // The index is incremented before the request, so it stays advanced if the
                    // request throws.
                    var response = await viewModel.LoadPageAsync(++_currentPageIndex, _pageSize);

                    TotalCount = response.TotalResults;

                    if (TotalCount <= 0)
                    {
                        ReplaceWith(new List<BaseCellViewModel>() { viewModel.NoDataCellViewModel });
                        return;
                    }

                    await Task.Delay(100);

                    // Drops any placeholder cells before the new page is appended so they never
                    // sit between pages.
                    RemoveItems(new List<BaseCellViewModel>() { viewModel.NoDataCellViewModel, viewModel.LoadMoreCellViewModel, _pageFetchErrorCellViewModel });

                    var results = await viewModel.GetCellViewModelsAsync(response);
                    // On the last page, e.g. page 3 of 3, no load-more cell is added.
                    if (_currentPageIndex < _totalPages)
                    {
                        results.Add(viewModel.LoadMoreCellViewModel);
                    }

                    AddRange(results);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error loading more cells: {ex}");
                HandlePageFetchError(ex);
            }
        }

        #endregion

        #region -- Private Methods --

        private void HandlePageFetchError(Exception ex)
        {
            if (_viewModelWeakRef.TryGetTarget(out var viewModel))
            {
                viewModel.OnFetchError(ex, _currentPageIndex);

                // The view model is told about every failure, but the retry cell is shown only for
                // pages after the first; a failed first page is left to the view model.
                if (_handlePageFetchError && _currentPageIndex > 1)
                {
                    Remove(viewModel.LoadMoreCellViewModel);
                    Add(_pageFetchErrorCellViewModel);
                }
            }
        }

        #endregion
    }
}
