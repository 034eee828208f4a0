/*
 * Lets the user choose between shipping and store pickup for one product and shows store
 * availability text. The constructor derives the starting state from the product and an optional
 * store: BOPIS-only products start as pickup, and availability comes from the pickup date or a
 * fallback. ToggleShipCommand switches mode, or first opens store selection when no store
 * information is shown. ChangeCommand asks the supplied function for a store, then refreshes the
 * store fields, shipping text and computed properties. After each toggle the delivery-method
 * callback receives the current store.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class FulfilmentOptionsCellViewModel : BaseCellViewModel
    {
        private readonly ISessionProvider _sessionProvider;
        private readonly Func<Task<SelectedStoreAvailability>> _handleChangeStoreFunction;

        private string _storeName, _availabilityText;
        private bool _isInStoreOnly, _isShipToHome;
        private bool _isAvailableToday;
        private string _shippingText;
        private string _itemShippingText;
        private readonly Action<Store> _onDeliveryMethodChanged;
        private readonly Product _product;
        private Store _store;

        public string PromptMessageText => Strings.FulfilmentPrompt;
        public bool IsInStoreOnly
        {
            get => _isInStoreOnly;
            set => SetProperty(ref _isInStoreOnly, value);
        }

        public bool IsShipToHome
        {
            get => _isShipToHome;
            set
            {
                SetProperty(ref _isShipToHome, value);
                RaisePropertyChanged(nameof(IsPickup));
            }
        }

        public bool IsPickup => !IsShipToHome;

        /// <summary>
        /// A null session provider counts as logged out and gives the ship-to-address text.
        /// </summary>
        public string ShipText =>
            (_sessionProvider?.IsUserLoggedIn ?? false) ? Strings.ShipToHome : Strings.ShipToAddress;
        public string PickupText => Strings.StorePickup;

        /// <summary>
        /// Shows the generic availability text when store information is hidden; otherwise formats
        /// the upper-cased availability and the store name.
        /// </summary>
        public string PickUpDetailsText =>
            HideStoreInformation() ?
                Strings.InStoreAvailability :
                string.Format(Strings.InStorePickupAvailability, _availabilityText.ToUpper(), _storeName);
        /// <summary>
        /// With a store name, the text depends on same-day availability; without one, it prompts to
        /// select a store.
        /// </summary>
        public string ChangeStoreText =>
            (_storeName ?? null) != null ? ChangeAvailableStoreText : Strings.SelectAStore;

        private string ChangeAvailableStoreText =>
            _isAvailableToday ? Strings.Change : Strings.Check_Nearby_Stores;

        public string ShippingText
        {
            get => _shippingText;
            set => SetProperty(ref _shippingText, value);
        }

        public string StoreId { get; private set; }

        public FulfilmentOptionsCellViewModel(
            ISessionProvider sessionProvider,
            Product product,
            Func<Task<SelectedStoreAvailability>> handleChangeStoreFunction,
            Action<Store> onDeliveryMethodChanged, Store store = null)
        {
            _store = store;
            _product = product;
            _sessionProvider = sessionProvider;
            // product is dereferenced and must be non-null; store may be null.
            _isAvailableToday = product.IsAvailableToday(store);
            // Uses the pickup date if there is one; otherwise "LATER" when inventory Ats is above
            // zero, or the SelectAStore text, which HideStoreInformation treats as having no store
            // information. For example, no pickup date with Ats 3 gives "LATER".
            _availabilityText = product.Availability?.PickupDate ?? (_product.Inventory?.Ats > 0 ? "LATER" : Strings.SelectAStore);
            _handleChangeStoreFunction = handleChangeStoreFunction;
            _storeName = store?.Name;
            StoreId = store?.Id;
            // Backing fields are set directly, so no change notifications fire during
            // construction; ship-to-home starts as the opposite of in-store-only.
            _isInStoreOnly = product.CIsBopisOnly;
            _isShipToHome = !_isInStoreOnly;
            ToggleShipCommand = new MvxAsyncCommand(ToggleShipToHome);
            ChangeCommand = new MvxAsyncCommand(ChangeAsync);
            _itemShippingText = product.ShipToAddressDeliveryMessage;
            CalculateShippingText(store);
            _onDeliveryMethodChanged = onDeliveryMethodChanged;
        }

        /// <summary>
        /// Store details are hidden when there is no store name or when the availability text
        /// equals the SelectAStore text.
        /// </summary>
        private bool HideStoreInformation() => string.IsNullOrEmpty(_storeName) || _availabilityText == Strings.SelectAStore;

        private void CalculateShippingText(Store store)
        {
            if (store == null || HideStoreInformation())
            {
                ShippingText = _itemShippingText;
            }
            else
            {
                // Appends the item's delivery message, " - ", the pickup details and the store's
                // first address line.
                ShippingText = _itemShippingText + " - " + PickUpDetailsText + " " + store.Address1;
            }
        }

        public MvxAsyncCommand ToggleShipCommand { get; }

        public MvxAsyncCommand ChangeCommand { get; }

        private async Task ToggleShipToHome()
        {
            // With no store shown, the selection flow runs instead of a toggle, and a successful
            // pick switches to pickup; in-store-only products never toggle.
            if (HideStoreInformation())
            {
                await ChangeAsync();
            }
            else if (!IsInStoreOnly)
            {
                IsShipToHome = !IsShipToHome;
            }
            // Runs on every path with the current _store, which stays unchanged or null when store
            // selection is cancelled.
            _onDeliveryMethodChanged.Invoke(_store);
        }

        private async Task ChangeAsync()
        {
            // A null result means no store was picked, and nothing changes.
            var selectedStoreAvailability = await _handleChangeStoreFunction.Invoke();
            if (selectedStoreAvailability != null)
            {
                _store = selectedStoreAvailability.Store;
                // Picking a store always switches to pickup; the setter also raises IsPickup.
                IsShipToHome = false;
                _storeName = selectedStoreAvailability.Store?.Name;
                StoreId = selectedStoreAvailability.Store?.Id;
                _isAvailableToday = selectedStoreAvailability.Store?.Availability?.CanPickupToday() ?? false;
                // A missing pickup date falls back to "LATER", so once a named store is picked the
                // store details are shown.
                _availabilityText = selectedStoreAvailability.Store?.Availability?.PickupDate ?? "LATER";
                CalculateShippingText(selectedStoreAvailability.Store);
                // ShippingText notifies through its setter, but PickUpDetailsText and
                // ChangeStoreText are computed and must be raised here.
                await RaiseViewPropertyChangedAsync();
            }
        }

        private Task RaiseViewPropertyChangedAsync()
        {
            // MvvmCross RaisePropertyChanged returns a task, so both notifications are awaited
            // together.
            return Task.WhenAll(RaisePropertyChanged(nameof(PickUpDetailsText)), RaisePropertyChanged(nameof(ChangeStoreText)));
        }
    }
}
