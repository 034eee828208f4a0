/*
 * Shows the signed-in customer's order history as a paginated list of cells. Each time the view
 * appears, RefreshViewAsync builds a new collection with a heading cell and loads its first page.
 * The collection is handed this view model, which fetches pages through LoadPageAsync and turns
 * each page's orders into cells through GetCellViewModelsAsync. Tapping an order cell records an
 * analytics event and opens that order's details. Two state cells are prepared in the constructor:
 * one for no data that leads to the store locator, and one for errors that offers a retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Interfaces;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account
{
    public class TransactionListViewModel : BaseListViewModel, IPaginatedListViewModel<Order>
    {
        #region Properties

        MvvmCross.Commands.MvxAsyncCommand _storeLocatorCommand;
        public MvvmCross.Commands.MvxAsyncCommand StoreLocatorCommand
        {
            get
            {
                // The command is created on first read and then cached. This way the empty-state
                // cell built in the constructor and any later binding share one instance.
                return _storeLocatorCommand ?? (_storeLocatorCommand =
                    new MvvmCross.Commands.MvxAsyncCommand(GoToStoreLocator));
            } 
        }

        MvvmCross.Commands.IMvxAsyncCommand _retryCommand;
        public MvvmCross.Commands.IMvxAsyncCommand RetryCommand
        {
            get
            {
                // Retry reruns the whole refresh, so the list restarts from the first page rather
                // than resuming a failed page.
                return _retryCommand ?? (_retryCommand =
                    new MvvmCross.Commands.MvxAsyncCommand(RefreshViewAsync));
            }
        }

        public BaseCellViewModel NoDataCellViewModel { get; private set; }

        public BaseCellViewModel ErrorCellViewModel { get; private set; }

        /// <summary>
        /// This status filter is sent with every page request. Only orders in these six statuses
        /// are listed.
        /// </summary>
        List<OrderStatusEnum> _orderStatus = new List<OrderStatusEnum>{OrderStatusEnum.New, OrderStatusEnum.Open,
            OrderStatusEnum.Completed, OrderStatusEnum.Replaced, OrderStatusEnum.Failed, OrderStatusEnum.Cancelled};

        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } = new LoadMoreCellViewModel();

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Reading StoreLocatorCommand and RetryCommand here creates both commands before the state
        /// cells that hold them.
        /// </summary>
        public TransactionListViewModel(Interfaces.IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Transactions;

            TableBackgroundColor = Colors.Clear;

            NoDataCellViewModel = new EmptyStateCellViewModel(Strings.No_Transactions_Title,
                                                              Strings.No_Transactions_Subtitle,
                                                              Strings.Store_Locator,
                                                              "img_emptypool",
                                                              StoreLocatorCommand);

            ErrorCellViewModel = new EmptyStateCellViewModel(Strings.Oops_Server,
                                                             Strings.Something_Went_Wrong,
                                                             Strings.Retry,
                                                             "img_emptypool",
                                                             RetryCommand);
        }

        #endregion

        /// <summary>
        /// The refresh runs on every appearance, so coming back from an order's details reloads the
        /// list from page one.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            await RefreshViewAsync();
        }

        #region Private Methods

        private Task RefreshViewAsync()
        {
            return GetFromApi(async () =>
            {
                // Pages hold 10 orders. The heading is added before the first load so it stays at
                // the top above the order cells.
                PaginatedObservableCollection<Order> items = new PaginatedObservableCollection<Order>(this, 10);
                items.Add(new TextHeaderCellViewModel(Strings.Transaction_History, 18));
                await items.LoadMoreAsync();
                // ListItems is replaced only after the first page has loaded, so the view keeps
                // showing its previous list until then.
                ListItems = items;
            });
        }

        private Task HandleTransaction(Order item)
        {
            TrackEvent("Click", AnalyticsHelper.TransactionsDetailEvent);
            return NavigationService.Navigate<Order>(typeof(TransactionDetailsViewModel), item);
        }

        private Task GoToStoreLocator()
        {
            return NavigationService.Navigate<StoreLocatorTabViewModel>();
        }
        #endregion // Private Methods

        #region IPaginatedViewModel impl

        public Task<IPaginationInfo<Order>> LoadPageAsync(int pageNumber, int pageSize)
        {
            // The customer id comes from the current session, so this expects a session with a
            // customer to be present.
            return OrderService.GetOrdersListAsync(SessionProvider.Session.Customer.CustomerId, pageNumber, pageSize, _orderStatus);
        }

        public Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<Order> response)
        {
            // Each tap handler captures its own order r, so a cell opens the order it shows. No
            // awaiting is needed, so the list is wrapped in a completed task.
            return Task.FromResult(new List<BaseCellViewModel>(response.Items.Select(r => new TransactionCellViewModel(r, () => HandleTransaction(r)))));
        }

        /// <summary>
        /// A failed page fetch triggers no action from this view model.
        /// </summary>
        public void OnFetchError(Exception e, int requestedPage)
		{

		}
        #endregion // IPaginatedViewModel impl
    }
}
