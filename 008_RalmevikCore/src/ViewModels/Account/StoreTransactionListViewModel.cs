/*
 * Lists the user's store transactions, refetched each time the view appears, newest first and
 * without those of type CancellationReplaced. Each row opens the detail screen with its
 * transaction; when none remain, a single empty-state cell offers a store locator button. Failures
 * are logged and reported, and ListItems keeps its previous contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Akavache;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using MonkeyCache;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class StoreTransactionListViewModel : BaseListViewModel
    {
        private readonly BaseCellViewModel _noDataCellViewModel;
        private MvxAsyncCommand _storeLocatorCommand;

        public MvxAsyncCommand StoreLocatorCommand
        {
            get => _storeLocatorCommand;
        }

        public StoreTransactionListViewModel(IAggregatedServices aggregatesServices, IStoreTransactionService apiManager) : base(aggregatesServices)
        {
            ApiManager = apiManager;
            ViewTitle = Strings.Transaction_History;
            // The command must exist before the empty-state cell is built, since the cell is given
            // StoreLocatorCommand's current value.
            _storeLocatorCommand = new MvxAsyncCommand(() => NavigationService.Navigate<StoreLocator.StoreLocatorTabViewModel>());
            _noDataCellViewModel = new EmptyStateCellViewModel(Strings.No_Transactions_Title, Strings.No_Transactions_Subtitle,
                Strings.Store_Locator, "img_emptypool", StoreLocatorCommand);
        }

        private IStoreTransactionService ApiManager { get; }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            try
            {
                // Task.Run moves the service call onto a pool thread and awaits its result.
                StoreTransactionsResponses storeTransactionsResponses = await Task.Run(() => ApiManager.GetStoreTransactions());

                // A deferred query, so the filter and sort are evaluated again by Any and by
                // ForEach.
                var transactionData = storeTransactionsResponses.Transactions.Where(t => t.Type != AppConstant.CancellationReplaced).
                    OrderByDescending(r => r.CreatedDate);

                var listItems = new List<BaseCellViewModel>();

                if (transactionData.Any())
                {
                    transactionData.ForEach(r =>
                        listItems.Add(new StoreTransactionCellViewModel(r, async (t) =>
                        {
                            await NavigationService.NavigateV2<StoreTransactionDetailViewModel, Transaction>(t);

                        })));
                }
                else
                {
                    // The same empty-state cell instance is reused across appearances.
                    listItems.Add(_noDataCellViewModel);
                }

                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(listItems);
            }
            catch (Exception e)
            {
                await Utils.LogErrorAndReportToBugsnag(e);
            }
        }
    }
}
