/*
 * Shows a subscription's shipping address as a selectable list and returns the chosen address.
 * Prepare builds a spacer header, one cell for the passed address and a spacer footer. Tapping the
 * cell's edit action opens the address editor while a fresh completion source is held in
 * CloseCompletionSource. Pressing the address sends it to the subscription service, refreshes
 * CurrentOrder, publishes ShippingAddressUpdateMessage and closes with that address. ViewDestroy
 * records FinalAddress and completes any pending completion source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionAddressListViewModel : AddressListViewModel, 
        IMvxViewModel<CustomerAddress, CustomerAddress>
    {
        private CustomerAddress _currentAddress;
        /// <summary>
        /// Shared by the CloseCompletionSource property, the edit callback and ViewDestroy; it
        /// holds the source of the most recent edit.
        /// </summary>
        private TaskCompletionSource<object> closeCompletionSource;
        private readonly ISubscriptionService _subscriptionService;

        public SubscriptionAddressListViewModel(IAggregatedServices aggregatesServices, ISubscriptionService subscriptionService) : base(aggregatesServices)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// The address in use when the screen went away.
        /// </summary>
        public CustomerAddress FinalAddress { get; private set; }

        /// <summary>
        /// The subscription as the last address change left it.
        /// </summary>
        public SorSubscription CurrentOrder { get; private set; }

        private Task UpdateCurrentOrder(Subscription customer)
        {
            // Picks the subscription whose id equals Settings.SubscriptionId; a null subscription,
            // a null list or no match leaves CurrentOrder null.
            CurrentOrder = customer?.SorSubscriptions?.Find(s => s.SubscriptionId == Settings.SubscriptionId);
            return Task.CompletedTask;
        }

        protected override bool ShowSelection => true;

        public void Prepare(CustomerAddress parameter)
        {
                var addresses = new List<BaseCellViewModel>()
                {
                    new SubscriptionAddressListHeaderCell
                    {
                        ListHeaderText = "",
                        BackgroundColor = Colors.LightGrayBackgroundColor,
                        Height = 20
                    },
                    new SubscriptionAddressListCellViewModel(_currentAddress = parameter)
                    {
                        OnAddress = async (l) =>
                        {
                            IsBusy = true;
                            
                            // The local shadows the field, but the property setter stores the same
                            // instance in the field, so ViewDestroy can complete it if the screen
                            // goes away during the edit.
                            TaskCompletionSource<object> closeCompletionSource = new TaskCompletionSource<object>();
                            CloseCompletionSource = closeCompletionSource;
                            
                            await NavigationService.Navigate<AddOrEditAddressViewModel, CustomerAddress, CustomerAddress>(l.Address);
                            // Runs once the editor's navigation task finishes; TrySetResult does
                            // nothing if ViewDestroy already completed it.
                            closeCompletionSource.TrySetResult(null);
                        },
                        OnPressed = async (address) =>
                        {
                            try
                            {
                                // The returned subscription feeds UpdateCurrentOrder; if the call
                                // throws, the error is logged and the screen stays open.
                                var items = await _subscriptionService
                                    .UpdateSubscriptionShippingAddressWithEmail(address, Settings.SubscriptionId).WithBusyIndicator(this);
                                
                                await UpdateCurrentOrder(items);
                                
                                Messenger.Publish(new ShippingAddressUpdateMessage(this));
                                
                                await NavigationService.Close(this, address);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e);
                            }
                        }
                    },
                    new SubscriptionAddressListFooterCell
                    {
                        ListHeaderText = "",
                        BackgroundColor = Colors.LightGrayBackgroundColor,
                        Height = 20
                    }
                };
                ListItems = new ObservableCollection<BaseCellViewModel>(addresses);
                
        }

        public TaskCompletionSource<object> CloseCompletionSource
        {
            get => closeCompletionSource;
            set => closeCompletionSource = value;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            FinalAddress = _currentAddress;
            base.ViewDestroy(viewFinishing);
            // Runs after the base teardown; the null-conditional covers a screen where no edit was
            // started.
            closeCompletionSource?.TrySetResult(null);
        }
    }
}
