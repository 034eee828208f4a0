/*
 * Loads the customer's saved payment cards and shows them as cells. A device-wallet cell comes
 * first when the platform reports it can make device payments. When there is nothing to list, a
 * single empty-state cell is shown instead. Every appearance reloads the list, and a confirmed
 * delete calls the service and then reloads through the same method. Subclasses can mark a
 * selected card, show selection and add detail cells through the virtual hooks, and a pending
 * close result is canceled when the view finishes.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Account
{
    public class PaymentMethodsViewModel : BaseListViewModel, IMvxViewModelResult<CustomerPaymentInstrument>
    {
        private string _anchorButtonTitle;
        private bool _anchorViewVisible;
        private EmptyStateCellViewModel _emptyStateViewModel;
        private IMvxAsyncCommand _anchorButtonCommand;

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }
        public bool AnchorViewVisible
        {
            get => _anchorViewVisible;
            set => SetProperty(ref _anchorViewVisible, value);
        }
        /// <summary>
        /// Both hooks are passed into every payment cell, so overriding them in a subclass changes
        /// how all cells show selection; by default nothing is selected.
        /// </summary>
        protected virtual bool IsSelectedPaymentMethod(PaymentCard paymentCard) => false;
        protected virtual bool ShowSelection => false;

        /// <summary>
        /// Built on first access; the constructor reads it, so the empty-state cell and the anchor
        /// button share this one instance.
        /// </summary>
        public IMvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(() => AddNewPaymentMethodAsync()));

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public PaymentMethodsViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Tools.Strings.PaymentMethods;
            AnchorButtonTitle = Tools.Strings.AddNewPaymentMethod;
            _emptyStateViewModel = new EmptyStateCellViewModel(
                Tools.Strings.PaymentMethodsEmptyStateTitle,
                Tools.Strings.PaymentMethodsEmptyStateDescription,
                Tools.Strings.AddPaymentMethod,
                "img_emptypool",
                AnchorButtonCommand
            );
        }

        /// <summary>
        /// Runs on every appearance, so the list is fetched again each time the screen comes back
        /// into view.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await GetCustomerPaymentMethods();
        }
        /// <summary>
        /// Called only when the list has at least one item and before it is wrapped for display, so
        /// an override can add or reorder cells in place.
        /// </summary>
        public virtual void AddDetailCells(List<BaseCellViewModel> items)
        {

        }
        public Task GetCustomerPaymentMethods() => GetFromApi(async () =>
        {
            var response = await CustomerService.GetPaymentCardsAsync(token: default, false);
            var canMakeApplePayments = PlatformService.CanMakeDevicePayments();

            var items = new List<BaseCellViewModel>();

            // Because the wallet cell counts as an item, a device that can make such payments
            // never gets the empty state, even with zero saved cards.
            if (canMakeApplePayments)
            {
                items.Add(GetApplePayCell());
            }

            // Null or empty data adds nothing; with no wallet cell either, the empty branch below
            // runs.
            if (response.Data.IsNotNullOrEmpty())
            {
                items.AddRange(response.Data.Select(p => new PaymentMethodCellViewModel(p, DeletePaymentMethodAsync, IsSelectedPaymentMethod, ShowSelection)));
            }

            if (items.Any())
            {
                AnchorViewVisible = true;
                AddDetailCells(items);
                ListItems = new ObservableCollection<BaseCellViewModel>(items);
            }
            else
            {
                AnchorViewVisible = false;
                ListItems = new ObservableCollection<BaseCellViewModel> { _emptyStateViewModel };
            }
        }, true, default);

        public virtual Task AddNewPaymentMethodAsync() => NavigationService.Navigate<AddPaymentMethodViewModel>();

        /// <summary>
        /// Passed to each cell as its delete callback; nothing is deleted unless the user answers
        /// Yes.
        /// </summary>
        private async Task DeletePaymentMethodAsync(string paymentInstrumentId)
        {
            var result = await UserDialogs.ConfirmAsync(
                Tools.Strings.Are_you_sure_you_want_to_delete_this_payment_method_,
                Tools.Strings.Delete_Payment_Method,
                Tools.Strings.Yes,
                Tools.Strings.No,
                default
            );

            if (result)
            {
                await GetFromApi(async () =>
                {
                    // The reload starts only after the delete call completes, so the list reflects
                    // the server's state afterwards.
                    await CustomerService.DeletePaymentCardAsync(paymentInstrumentId, token: default);
                    await GetCustomerPaymentMethods();
                }, true);
            }
        }

        private PaymentMethodCellViewModel GetApplePayCell()
        {
            // The wallet cell carries only a card type and no stored instrument data.
            return new PaymentMethodCellViewModel(new CustomerPaymentInstrument
            {
                PaymentCard = new PaymentCard
                {
                    CardType = CreditCardType.ApplePay
                }
            }, DeletePaymentMethodAsync, IsSelectedPaymentMethod, ShowSelection);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels a still-pending result when the view is finishing, so a caller awaiting this
            // screen's result gets a canceled task instead of waiting on it.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
