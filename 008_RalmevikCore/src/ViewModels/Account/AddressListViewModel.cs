/*
 * Shows the customer's saved addresses as a paginated list, reloaded every time the view appears.
 * RefreshViewAsync builds a PaginatedObservableCollection with page size 10 and hands it this view
 * model. The collection uses LoadPageAsync and GetCellViewModelsAsync for data and cells, and
 * OnFetchError for failures. If the first page fails, the list becomes a single error cell whose
 * retry runs the refresh again. The virtual members let a derived class change the title, the add
 * action and the selection display.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Strings = Ralmevik.Core.Tools.Strings;

namespace Ralmevik.Core.ViewModels.Account
{
    public class AddressListViewModel : BaseListViewModel, IPaginatedListViewModel<CustomerAddress>
    {
        #region Fields

        private bool _anchorViewVisible;

        private IMvxAsyncCommand _anchorButtonCommand;

        /// <summary>
        /// Both selection hooks default to off and are passed to every AddressCellViewModel, so the
        /// base list shows no selection.
        /// </summary>
        protected virtual bool IsSelectedAddress(CustomerAddress customerAddress) => false;
        protected virtual bool ShowSelection => false;

        private IMvxAsyncCommand _retryCommand;

        #endregion

        public string AnchorButtonTitle => Strings.Add_New_Address;

        public override bool HandleSelection => true;

        public bool AnchorViewVisible
        {
            get => _anchorViewVisible;
            set => SetProperty(ref _anchorViewVisible, value);
        }
        public virtual IMvxAsyncCommand AnchorButtonCommand { get { return _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoAddNewAddress)); } }
        public IMvxAsyncCommand RetryCommand { get { return _retryCommand ?? (_retryCommand = new MvxAsyncCommand(RefreshViewAsync)); } }

        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } = new LoadMoreCellViewModel();
        public BaseCellViewModel NoDataCellViewModel { get; private set; }
        public BaseCellViewModel ErrorCellViewModel { get; private set; }

        #region Constructors

        public AddressListViewModel(IAggregatedServices aggregatesServices)
            : base(aggregatesServices)
        {
            // The empty state reuses AnchorButtonCommand, so its button and the anchor button open
            // the same add screen.
            NoDataCellViewModel = new EmptyStateCellViewModel(
                    Strings.Add_your_First_Address
                  , Strings.Keep_all_your_billing_and_shipping_addreses_all_in_one_place
                  , Strings.Add_New_Address
                  , "img_emptypool"
                  , AnchorButtonCommand);

            ErrorCellViewModel = new EmptyStateCellViewModel(
                      Strings.Oops_Server
                    , Strings.Something_Went_Wrong
                    , Strings.Retry
                    , "img_emptypool"
                    , RetryCommand);
        }
        #endregion

        protected virtual void SetViewTitle()
        {
            ViewTitle = Strings.Address_Book;
        }

        /// <summary>
        /// Refreshing on every appearance means returning from the add or edit screens reloads the
        /// list.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await RefreshViewAsync();
        }
        private Task RefreshViewAsync()
        {
            // Called on each refresh so a derived override of SetViewTitle always applies.
            SetViewTitle();

            return GetFromApi(async () =>
            {
                // A fresh collection each time restarts paging from the beginning; ListItems is
                // replaced only after the first page has loaded.
                var items = new PaginatedObservableCollection<CustomerAddress>(this, 10);
                await items.LoadMoreAsync();

                ListItems = items;
                // The anchor button appears only when at least one address exists, for example
                // when TotalCount is 1 or more.
                AnchorViewVisible = items.TotalCount > 0;
            });
        }

        public virtual async Task DoAddNewAddress()
        {
            await NavigationService.Navigate<AddOrEditAddressViewModel>();
        }

        public virtual Task EditAddressAsync(CustomerAddress customerAddress)
        {
            return NavigationService.Navigate<AddOrEditAddressViewModel, CustomerAddress, CustomerAddress>(customerAddress);
        }

        #region Paginated Collection Methods
        /// <summary>
        /// The page number and size pass straight through to the service.
        /// </summary>
        public Task<IPaginationInfo<CustomerAddress>> LoadPageAsync(int pageNumber, int pageSize)
        {
            return CustomerService.GetAllAddressesAsync(pageNumber, pageSize);
        }

        /// <summary>
        /// Each address becomes a cell carrying the edit callback and both selection hooks; no
        /// awaiting is needed, so the list is wrapped in a finished task.
        /// </summary>
        public Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<CustomerAddress> response)
        {
            return Task.FromResult(new List<BaseCellViewModel>(
                response.Items.Select(i => 
                new AddressCellViewModel(i, EditAddressAsync, IsSelectedAddress, ShowSelection))));
        }
        #endregion

        public void OnFetchError(Exception e, int requestedPage)
        {
            // Failures on later pages keep the items already loaded.
            if (requestedPage == 1)
            {
                ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>
                {
                    ErrorCellViewModel
                };
            }
        }
    }
}
