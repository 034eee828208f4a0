/*
 * Lets the shopper change how a subscribed basket item is delivered, either one time or on a
 * repeating frequency, and writes the change to the basket. Prepare takes the basket item and its
 * product and seeds the checkout state's ModifyBasketItem with the item's part number, quantity
 * and id. It then builds an image cell, a description cell, a one-time cell and a frequency cell
 * into _items, which ViewAppearing shows. DoToggle switches the selection between the two delivery
 * cells. The anchor button command sends the update through BasketService, stores the returned
 * basket in the checkout state and completes the close source with true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using DotNetABHApi.Extensions;
using Ralmevik.Core.Routing.Presentation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// The parameter pairs the basket line with its Product, whose AvailableFrequencies feed the
    /// delivery cells; the result is a bool.
    /// </summary>
    public class ModifySubscriptionViewModel : BaseListViewModel<System.Tuple<Ralmevik.DTO.Salesforce.ProductItem, Product>, bool> 
	{

        private ProductItem productItem;
        /// <summary>
        /// Shared checkout state: Prepare writes ModifyBasketItem, and the anchor command reads it
        /// and replaces Basket.
        /// </summary>
        private IModelState<CheckoutState> _checkoutState;
        /// <summary>
        /// Found by DoToggle in _items on first need; Prepare keeps this cell only in a local
        /// variable.
        /// </summary>
        SubscriptionDeliverOneTimeCellViewModel _subscriptionDeliverOneTimeCellViewModel;
        SubscriptionDeliverFrequencyCellViewModel _subscriptionDeliverFrequencyCellViewModel;
        private IMvxAsyncCommand _anchorButtonCommand;
        readonly List<ICellViewModel> _items = new List<ICellViewModel>();
        /// <summary>
        /// Reads the base CloseCompletionSource on each access, so the update commands complete
        /// whatever source is set at that moment.
        /// </summary>
        TaskCompletionSource<object> _completionSource => CloseCompletionSource;

        public ModifySubscriptionViewModel(IAggregatedServices services, IModelState<CheckoutState> checkoutState) : base(services)
        {
            _checkoutState = checkoutState;
        }

        /// <summary>
        /// Shows the cells Prepare laid out, in their order.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            ListItems = new ObservableCollection<BaseCellViewModel>(_items.OfType<BaseCellViewModel>());
        }

        /// <summary>
        /// Raises a change for ListItems so the bound list redraws without a new collection being
        /// assigned.
        /// </summary>
        void ReloadItemChanged(object sender, EventArgs e) => RaisePropertyChanged(() => ListItems);

        public string AnchorButtonTitle => Strings.Update;
        public ButtonStyle AnchorButtonStyle => ButtonStyle.Primary;
        public IMvxAsyncCommand AnchorButtonCommand => this._anchorButtonCommand;
        public bool CancelButtonVisible => false;
        public override void Prepare(Tuple<ProductItem, Product> parameter)
        {
            this.productItem = parameter.Item1;
            // Starts with an empty SubscriptionDeliverySchedule; the frequency branch of the
            // anchor command fills in its FrequencyPeriod before sending.
            this._checkoutState.State.ModifyBasketItem = new ModifyRequestParameter { PartNumber = this.productItem.ProductId, Quantity = this.productItem.Quantity, UniqueItemId = this.productItem.ItemId, SubscriptionDeliverySchedule = new SubscriptionDeliverySchedule() };
            int topMargin = 0;
            int horizantialMargin = 0;

            var imageCellViewModel = new SubscriptionDetailsCellViewModel { TopMargin = topMargin, BottomMargin = topMargin, HorizontalPadding = 0, ImageHeight = 67, ImageWidth=67 };
            var productCellViewModel = new SubscriptionDescriptionCellViewModel { TopMargin = topMargin, BottomMargin = topMargin, HorizontalPadding = 0 , ProductItem= this.productItem, AvailableFrequencies= parameter.Item2.AvailableFrequencies };
            ProductItem productItem = parameter.Item1;
            // Days comes out as 0 when the item has no schedule, because the fallback subtracts
            // now from now plus topMargin, which is 0 days. Otherwise it is the absolute whole
            // days between DeliveryStartDate and CurrentDate, whether or not IsFirstDelivery is
            // set; a start date 10 days after the current date gives 10.
            var oneTimeTextCellViewModel = new SubscriptionDeliverOneTimeCellViewModel
            {
                TopMargin = topMargin,
                BottomMargin = topMargin,
                HorizontalPadding = 0,
                
                Days= parameter.Item1?.SubscriptionDeliverySchedule == null || parameter.Item1.SubscriptionDeliverySchedule.IsFirstDelivery
                ? parameter.Item1?.SubscriptionDeliverySchedule != null
                ? System.Convert.ToInt32(Math.Abs((parameter.Item1.SubscriptionDeliverySchedule.DeliveryStartDate - parameter.Item1.SubscriptionDeliverySchedule.CurrentDate).TotalDays)) :
                 System.Convert.ToInt32(Math.Abs((DateTime.Now - DateTime.Now.AddDays(topMargin)).TotalDays))
                : System.Convert.ToInt32(Math.Abs((parameter.Item1.SubscriptionDeliverySchedule.DeliveryStartDate - parameter.Item1.SubscriptionDeliverySchedule.CurrentDate).TotalDays)),
                ContinueCommand = new MvxAsyncCommand( async () =>
                {
                    // Selects the frequency cell before running its selection command.
                    DoToggle(_subscriptionDeliverFrequencyCellViewModel);
                   await _subscriptionDeliverFrequencyCellViewModel.FrequencySelectionCommand.ExecuteAsync();
                }),
                AvailableFrequencies= parameter.Item2?.AvailableFrequencies
            };
            // This handler stays null; the frequency cell is toggled through DoToggle.
            Func<ICellViewModel, bool> viewChangeHandler = null;
            EventHandler selectedCellChangedHandler = delegate (object s, EventArgs e)
            {
                var changeCell = ((SubscriptionDeliverPageViewModel)s).SelectedCellViewModel;
                if (changeCell is SubscriptionDeliverOneTimeCellViewModel)
                {
                    DoToggle(oneTimeTextCellViewModel);
                    ReloadItemChanged(s, e);
                    return;
                }
                DoToggle(_subscriptionDeliverFrequencyCellViewModel);
            };
            // Built after the one-time cell and handed DoToggle so that the cell can switch the
            // selection itself; its starting frequency is the item's current one, or 0 when there
            // is no schedule.
            _subscriptionDeliverFrequencyCellViewModel =
                    new SubscriptionDeliverFrequencyCellViewModel(Strings.Update, false, DoToggle,
                    parameter.Item2?.AvailableFrequencies, null, SorPeriodicityEnum.Month, productItem.SubscriptionDeliverySchedule?.Frequency ?? 0, NavigationService)
                    {TopMargin = topMargin, BottomMargin = topMargin, HorizontalPadding = horizantialMargin, AvailableFrequencies = parameter.Item2?.AvailableFrequencies,
                    ContinueCommand = new MvxAsyncCommand(async () =>
                       {
                           DoToggle(_subscriptionDeliverFrequencyCellViewModel);
                           await _subscriptionDeliverFrequencyCellViewModel.FrequencySelectionCommand.ExecuteAsync();
                       })

                    };

            // Can execute only while the product item has future delivery enabled.
            _anchorButtonCommand = new MvxAsyncCommand(async () =>
            {
               
                // This branch is taken when the item already has a first-delivery schedule with
                // both frequency and period above zero; that schedule is resent as recurring, and
                // the frequency cell's choice is not read.
                if (productItem.SubscriptionDeliverySchedule != null && productItem.SubscriptionDeliverySchedule.IsFirstDelivery &&
                    productItem.SubscriptionDeliverySchedule.Frequency > 0 && productItem.SubscriptionDeliverySchedule.FrequencyPeriod > 0)
                {
                    var subscription = productItem.SubscriptionDeliverySchedule;
                    Basket result = await BasketService.UpdateBasketItem(
                        this._checkoutState.State.Basket.BasketId,
                           new DTO.Salesforce.ModifyRequestParameter
                           {
                               PartNumber = productItem.ProductId,
                               Quantity = productItem.Quantity,
                               SubscriptionDeliverySchedule = new DTO.Salesforce.SubscriptionDeliverySchedule
                               {
                                   Frequency = subscription.Frequency,
                                   FrequencyPeriod = subscription.FrequencyPeriod,                                   
                                   IsOneTime = false,
                               },
                               UniqueItemId = productItem.ItemId
                           }
                        );
                    // The result replaces the checkout state's basket.
                    this._checkoutState.State.Basket = result;

                    // Completes the close source with true; with no source set, the await finishes
                    // at once.
                    await (this._completionSource?.TrySetResultAsync(true) ?? Task.CompletedTask);
                }
                else
                {
                    // This branch sends the ModifyBasketItem seeded in Prepare and runs inside
                    // GetFromApi.
                    await GetFromApi(async () =>
                    {
                        _checkoutState.State.ModifyBasketItem.SubscriptionDeliverySchedule.FrequencyPeriod = _subscriptionDeliverFrequencyCellViewModel.PerPeriod;
                        // The period becomes the cell's PerPeriod times its Point; for example,
                        // PerPeriod 2 with Point 30 gives 60.
                        _checkoutState.State.ModifyBasketItem.SubscriptionDeliverySchedule.FrequencyPeriod *= _subscriptionDeliverFrequencyCellViewModel.Point;
                        Basket result = await BasketService.UpdateBasketItem(
                            this._checkoutState.State.Basket.BasketId,
                            _checkoutState.State.ModifyBasketItem);
                        this._checkoutState.State.Basket = result;
                        // Cleared after the update, so a later Prepare seeds it again.
                        _checkoutState.State.ModifyBasketItem = null;
                        await (this._completionSource?.TrySetResultAsync(true) ?? Task.CompletedTask);
                    });
                }

            }, () => productItem.IsFutureDeliveryEnabled);
            _items.AddRange(new ICellViewModel[]
            {
                imageCellViewModel,
                productCellViewModel,
                oneTimeTextCellViewModel,
                _subscriptionDeliverFrequencyCellViewModel,
            });
        }

        /// <summary>
        /// This method never leaves both cells selected: passing the one-time cell selects it, and
        /// passing any other cell selects the frequency cell.
        /// </summary>
        private void DoToggle(BaseSubscriptionDeliverCellViewModel item)
        {

            // The cells are looked up in _items on first need; until Prepare has filled _items the
            // lookups fail, and the method returns without changing anything.
            if (_subscriptionDeliverOneTimeCellViewModel == null) _subscriptionDeliverOneTimeCellViewModel = this._items.FirstOrDefault(x => x is SubscriptionDeliverOneTimeCellViewModel) as SubscriptionDeliverOneTimeCellViewModel;
            if (_subscriptionDeliverFrequencyCellViewModel == null) _subscriptionDeliverFrequencyCellViewModel = this._items.FirstOrDefault(x => x is SubscriptionDeliverFrequencyCellViewModel) as SubscriptionDeliverFrequencyCellViewModel;
            if (_subscriptionDeliverFrequencyCellViewModel == null || _subscriptionDeliverOneTimeCellViewModel == null) return;
            if (item is SubscriptionDeliverOneTimeCellViewModel)
            {
                // Days becomes 24 minus the current hour: at 15:00 it is 9, and at 00:00 it is 24.
                _subscriptionDeliverOneTimeCellViewModel.Days = Math.Abs(DateTime.Now.Hour - 24);
                _subscriptionDeliverOneTimeCellViewModel.IsSelected = true;
                _subscriptionDeliverFrequencyCellViewModel.IsSelected = false;
                return;
            }
            _subscriptionDeliverOneTimeCellViewModel.IsSelected = false;
            _subscriptionDeliverFrequencyCellViewModel.IsSelected = true;
        }
    }
}
