/*
 * Shows the user's perks transaction history as a paginated list. RefreshViewAsync creates the
 * paginated collection with this view model as its page source. Page requests go through
 * LoadPageAsync, which passes the link from each response to the next request.
 * GetCellViewModelsAsync turns each page into transaction cells, or into a single no-data cell
 * whose button opens the store locator. OnFetchError swaps in an error cell whose Retry button
 * reruns the refresh. Tapping a transaction records a click and opens its detail screen.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Account
{

    public class PerksTransactionHistoryListViewModel : BaseListViewModel, IPaginatedListViewModel<PerkTransaction>
    {
        private MvxAsyncCommand _storeLocatorCommand;
        private IMvxAsyncCommand _retryCommand;
        /// <summary>
        /// Holds the link from the latest response and is sent with the next page request; once it
        /// is non-empty, RefreshViewAsync does nothing, so later appearances and Retry keep the
        /// current list.
        /// </summary>
        private string _currentLinkPagingToken;

        public MvxAsyncCommand StoreLocatorCommand => _storeLocatorCommand ?? (_storeLocatorCommand = new MvxAsyncCommand(GoToStoreLocator));
        public IMvxAsyncCommand RetryCommand => _retryCommand ?? (_retryCommand = new MvxAsyncCommand(RefreshViewAsync));
        public BaseCellViewModel NoDataCellViewModel { get; private set; }
        public BaseCellViewModel ErrorCellViewModel { get; private set; }

        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } = new LoadMoreCellViewModel();

        public PerksTransactionHistoryListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.PerksRewardsHistory;
            TableBackgroundColor = Tools.Constants.Colors.LightGrayBackgroundColor;
            NoDataCellViewModel = new EmptyStateCellViewModel(
                Strings.No_Transactions_Title,
                Strings.No_Transactions_Subtitle,
                Strings.Store_Locator,
                "img_emptypool",
                StoreLocatorCommand
            );
            ErrorCellViewModel = new EmptyStateCellViewModel(
               Strings.Oops_Server,
               Strings.Something_Went_Wrong,
               Strings.Retry,
               "img_emptypool",
               RetryCommand
            );
        }

        public override async void ViewAppeared()
        {
            await RefreshViewAsync();
        }

        /// <summary>
        /// On the first appearance the token is empty, so page 1 loads and its link is stored; if
        /// that link is non-empty, the next appearance finds the token set and returns a completed
        /// task.
        /// </summary>
        private Task RefreshViewAsync() => string.IsNullOrEmpty(_currentLinkPagingToken) ?
            GetFromApi(async () =>
            {
                // A new collection each time, and its first page is loaded before it is assigned.
                // The list is therefore never shown empty while loading. A failed first page
                // leaves it empty, and the error cell OnFetchError showed stays.
                var paginatedItems = new PaginatedObservableCollection<PerkTransaction>(this, 10);

                await paginatedItems.LoadMoreAsync();

                // An empty history still passes this check, since GetCellViewModelsAsync turns an
                // empty page into the no-data cell.
                if (paginatedItems.Any())
                {
                    ListItems = paginatedItems;
                }
            }, true) : Task.CompletedTask;

        private Task HandleTransaction(PerkTransaction item)
        {
            TrackEvent("Click", AnalyticsHelper.PerkTransactionsDetailEvent);
            // The tapped transaction is passed as the detail screen's navigation parameter.
            return NavigationService.Navigate(typeof(PerkTransactionDetailListViewModel), item);
        }

        private Task GoToStoreLocator() => NavigationService.Navigate(typeof(StoreLocatorTabViewModel));

        /// <summary>
        /// pageSize is not used; the service receives the page number and the stored link.
        /// </summary>
        public async Task<IPaginationInfo<PerkTransaction>> LoadPageAsync(int pageNumber, int pageSize)
        {
            var response = await RewardsService.GetPerksHistoryAsync(pageNumber, _currentLinkPagingToken);

            // Stored before returning, so the next page request and RefreshViewAsync's check both
            // see the new link.
            _currentLinkPagingToken = response.Link;

            return response;
        }

        public Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<PerkTransaction> response)
        {
            // A null or empty page becomes the single no-data cell rather than an empty page of
            // cells.
            if (response.Items == null || !response.Items.Any())
            {
                return Task.FromResult(new List<BaseCellViewModel> { NoDataCellViewModel });
            }

            return Task.FromResult(new List<BaseCellViewModel>(response.Items.Select(r =>
                new PerksTransactionCellViewModel(r, () => HandleTransaction(r)))));

        }

        /// <summary>
        /// A failed first page replaces the list with the error cell, whose Retry loads it again;
        /// a failed later page gets the collection's own retry cell.
        /// </summary>
        public void OnFetchError(Exception e, int requestedPage)
        {
            if (requestedPage == 1)
            {
                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel> { ErrorCellViewModel };
            }
        }
    }
}
