/*
 * Paged-list contracts: the view model loads a page by number and size, converts its items to
 * cells, supplies load-more and no-data cells, and receives fetch errors with the failed page. The
 * collection offers load-more and retry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Tools.Helpers
{
    public interface IPaginatedListViewModel<TDto> : IMvxViewModel
    {
        Task<IPaginationInfo<TDto>> LoadPageAsync(int pageNumber, int pageSize);
        Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<TDto> response);

        void OnFetchError(Exception e, int requestedPage);

        BaseCellViewModel LoadMoreCellViewModel { get; }
        BaseCellViewModel NoDataCellViewModel   { get; }
    }

    public interface IPaginatedObservableCollection
    {
        Task LoadMoreAsync();

        Task RetryPageAsync();
    }
}
