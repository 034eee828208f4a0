/*
 * Drives the pickup-status card for one order: the store's name and address, a status line that
 * follows IsReady, up to three product thumbnails with a count of the rest, one row per product,
 * and commands for order details, directions and calling the store. The store may be null, because
 * every use of it goes through a null check. The product list is read without a check and must be
 * non-null. The product-based properties are computed on each read rather than stored, so they
 * reflect the list's current contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.Commands;
using MvvmCross.Navigation;

using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PickupStatusCellViewModel : StoreLocator.BaseAddressCellViewModel
    {

        private readonly Store _store;
        private readonly Order _order;
        private readonly List<Product> _productItems;
        private readonly IPlatformService _platformService;
        private readonly IMvxNavigationService _navigationService;

        private bool _isReady;

        public PickupStatusCellViewModel(
            Store store,
            Order order,
            List<Product> productItems,
            IPlatformService platformService,
            IMvxNavigationService navigationService,
            bool isReadyForPickup = false)
        {
            _store = store;
            _order = order;
            _productItems = productItems;
            _platformService = platformService;
            _navigationService = navigationService;

            // Store fields are read with ?., so a null store leaves the name and address lines
            // null instead of throwing.
            IsReady = isReadyForPickup;
            StoreName = store?.Name;
            AddressLine1 = store?.Address1;
            AddressLine2 = store?.GetCityStateZip;
            ButtonStyle = ButtonStyle.Trinary;

            OrderDetailsCommand = new MvxAsyncCommand(OrderDetailsAsync);
            GetDirectionsCommand = new MvxAsyncCommand(GetDirectionsAsync);
            CallStoreCommand = new MvxAsyncCommand(() => Tools.Helpers.PhoneCallHelper.MakePhoneCall(_store?.Phone));
        }

        public ButtonStyle ButtonStyle { get; }

        public bool IsReady
        {
            get { return _isReady; }
            set { SetProperty(ref _isReady, value); }
        }

        /// <summary>
        /// The product count fills the placeholder in Strings.ItemsForPickup.
        /// </summary>
        public string ItemsForPickupText => string.Format(Strings.ItemsForPickup, _productItems.Count);

        public string PickUpDayText => Strings.PickupTodayAt;

        public string ImageUrl1 => ToImageLink(0);
        public string ImageUrl2 => ToImageLink(1);
        public string ImageUrl3 => ToImageLink(2);

        public bool ImageVisibility1 => _productItems.Count > 0;
        public bool ImageVisibility2 => _productItems.Count > 1;
        public bool ImageVisibility3 => _productItems.Count > 2;

        public bool RemainingImageVisibility => _productItems.Count > 3;

        /// <summary>
        /// Only meaningful when RemainingImageVisibility is true: five products give "2+".
        /// </summary>
        public string RemainingItemsCount => (_productItems.Count - 3).ToString() + "+";

        public string OrderDetailsButtonText => Strings.OrderDetails;
        public string GetDirectionsButtonText => Strings.GetDirections;

        public IMvxAsyncCommand OrderDetailsCommand { get; }
        public IMvxAsyncCommand GetDirectionsCommand { get; }
        public IMvxAsyncCommand CallStoreCommand { get; }

        /// <summary>The ready-for-pickup text when ready, the processing text otherwise.</summary>
        public string OrderStatusText => IsReady ? Strings.ReadyForPickup : Strings.ProcessingOrder;

        /// <summary>The colour of the card's directions text: the store map pin's blue.</summary>
        public System.Drawing.Color MapPinColor => Tools.Constants.Colors.PeacockBlue;

        /// <summary>
        /// One row per product for pickup, each paired with its line of the order and carrying the
        /// order's pickup status; the last row has no separator.
        /// </summary>
        public List<PickupStatusProductCellViewModel> PickupStatusProductCellModels => _productItems
            .Select((product, index) => new PickupStatusProductCellViewModel(new KeyValuePair<ProductItem, Product>(
                _order?.ProductItems?.FirstOrDefault(item => item.ProductId == product.Id), product))
            {
                // The list is rebuilt on every read, so the status text and colour follow IsReady
                // at that moment: DarkGrassGreen when ready, WarmGrey otherwise. A product with no
                // matching order line, or with a null order or line list, gets a null key through
                // FirstOrDefault. Three products give separators true, true, false.
                PickupStatus = OrderStatusText,
                PickupStatusColor = IsReady ? Tools.Constants.Colors.DarkGrassGreen : Tools.Constants.Colors.WarmGrey,
                ShowSeparator = index < _productItems.Count - 1
            })
            .ToList();

        private Task OrderDetailsAsync()
        {
            return _navigationService.Navigate<OrderConfirmationViewModel, Order>(_order);
        }

        /// <summary>
        /// A null store completes at once without opening directions; otherwise the store's
        /// coordinates are handed to the platform service together with Strings.Vellatra.
        /// </summary>
        private Task GetDirectionsAsync()
        {
            if (_store == null)
                return Task.CompletedTask;
            return _platformService.NavigateToLocationAsync(_store.Latitude, _store.Longitude, Strings.Vellatra);
        }

        /// <summary>
        /// An index past the end gives an empty string, so ImageUrl2 and ImageUrl3 are empty for a
        /// one-product list.
        /// </summary>
        private string ToImageLink(int imageIndex)
        {
            return imageIndex < _productItems.Count ? _productItems[imageIndex].ToImageLink() : string.Empty;
        }
    }
}
