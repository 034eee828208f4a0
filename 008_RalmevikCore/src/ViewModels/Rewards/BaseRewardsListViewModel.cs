/*
 * Shared base for paged reward-style lists. It builds the empty-state and error cells, turns
 * fetched pages into list cells through abstract hooks, and navigates to the barcode detail
 * screen. RefreshViewAsync clears the item cache, hands this view model to a
 * PaginatedObservableCollection and awaits its first load. Each page that comes back through
 * LoadPageAsync is appended to one running cache, whose page metadata always reflects the latest
 * response. Subclasses supply the fetch call, the cell mapping and the navigation parameter built
 * from that cache.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using System;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Acr.UserDialogs;
using Ralmevik.SAL.Salesforce;
using System.Linq;

namespace Ralmevik.Core.ViewModels.Rewards
{
    public abstract class BaseRewardsListViewModel<T> : BaseListViewModel, IPaginatedListViewModel<T>
    {
        /// <summary>
        /// Holds every item fetched since the last refresh, in arrival order, so list positions and
        /// cache indices match.
        /// </summary>
        readonly IPaginationInfo<T> _dataCache = new PaginationInfo<T> { Items = new List<T>() };

        protected BaseRewardsListViewModel(IAggregatedServices aggregatesServices) 
            : base(aggregatesServices)
        {
            // The abstract empty-state properties are read during base construction, before a
            // derived constructor body runs, so overrides must not depend on fields set there.
            NoDataCellViewModel = new EmptyStateCellViewModel(EmptyStateTitle, EmptyStateMessage, EmptyStateImage);
            ErrorCellViewModel = new EmptyStateCellViewModel(Strings.Oops_Server, Strings.Something_Went_Wrong, Strings.Retry, "img_emptypool", RetryCommand);
        }

        protected abstract string EmptyStateTitle { get; }
        protected abstract string EmptyStateMessage { get; }
        protected abstract string EmptyStateImage { get; }
        protected abstract string ClickEventName { get; }

        public override bool HandleNavigation => true;
        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } = new LoadMoreCellViewModel();
        public BaseCellViewModel NoDataCellViewModel { get; private set; }
        public BaseCellViewModel ErrorCellViewModel { get; private set; }

        IMvxAsyncCommand _retryCommand;
        /// <summary>
        /// Created on first access and reused, so the error cell and later callers share one
        /// command.
        /// </summary>
        public IMvxAsyncCommand RetryCommand => _retryCommand ?? (_retryCommand = new MvxAsyncCommand(RefreshViewAsync));

        public async Task RefreshViewAsync()
        {
            // Clearing first keeps the cache indices aligned with the new list, which starts again
            // from the first page.
            _dataCache.Items.Clear();
            var items = new PaginatedObservableCollection<T>(this, 10, 1);
            await items.LoadMoreAsync();

            ListItems = items;

            // If the first load leaves the collection empty, the list shows the error cell and its
            // retry command instead.
            if (!ListItems.Any())
            {
                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel> { ErrorCellViewModel };
            }
        }

        protected abstract Task<IPaginationInfo<T>> FetchPageAsync(int pageNumber, int pageSize);
        public abstract Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<T> response);
        protected abstract BarcodeDetailParameter GetNavigationParameter(int selectedIndex, IPaginationInfo<T> dataCache);
                
        protected Task NavigateToBarcodeDetailAsync(T item)
        {
            // The click is tracked before the index lookup and navigation.
            TrackEvent("Click", ClickEventName);
            // This relies on items being appended in order; IndexOf returns the first match.
            var indx = _dataCache.Items.IndexOf(item);
            return NavigationService.Navigate<BarcodeDetailParameter>(typeof(BarcodeDetailViewModel), GetNavigationParameter(indx, _dataCache));
        }

        public async Task<IPaginationInfo<T>> LoadPageAsync(int pageNumber, int pageSize)
        {
            // The page fields are overwritten with each response, but items are only appended. A
            // null or empty Items list leaves the cache untouched while still updating the totals.
            var result = await FetchPageAsync(pageNumber, pageSize);

            _dataCache.PageStartIndex = result.PageStartIndex;
            _dataCache.PageTotal = result.PageTotal;
            _dataCache.TotalResults = result.TotalResults;

            if (result.Items?.Any() ?? false)
            {
                _dataCache.Items.AddRange(result.Items);
            }

            return result;
        }

        public void OnFetchError(Exception e, int requestedPage)
        {
        }

        /// <summary>
        /// Returns false, which GetFromApi reads as "no retry", once the error has been shown, so
        /// it is not reported again.
        /// </summary>
        public async Task<bool> HandleApiErrorAsync(Exception ex)
        {
            // A bad coupon code shows an alert that includes the rejected code.
            if (ex is InvalidCouponCodeException couponEx)
            {
                await UserDialogs.AlertAsync(new AlertConfig()
                {
                    Title = Strings.Oops_Server,
                    Message = string.Format(Strings.PromocodeNotValid, couponEx.Code)
                });
                return false;
            }

            return false;
        }
    }
}
