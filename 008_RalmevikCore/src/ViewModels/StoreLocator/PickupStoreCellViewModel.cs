/*
 * Pickup-list cell that shows when the item can be collected and reports selection through a
 * callback from its locator. The constructor builds the text from the availability's pickup date,
 * or from "LATER" when there is none. Selecting runs the base selection first, then passes the
 * store and the pickup-today flag to the callback.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Xamarin.Essentials;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public class PickupStoreCellViewModel : BaseRadioButtonStoreCellViewModel
    {
        protected readonly Func<SelectedStoreAvailability, Task> SelectStore;
        protected readonly bool ContainsProduct;

        private string _storeAvailabilityText;
        public string StoreAvailabilityText
        {
            get => _storeAvailabilityText;
            set => SetProperty(ref _storeAvailabilityText, value);
        }

        public PickupStoreCellViewModel(Store storeListing,
                                        Location currentLocation,
                                        Func<SelectedStoreAvailability, Task> selectStore,
                                        bool isSelected = false,
                                        bool pickUpToday = false)

            : base(storeListing, currentLocation, isSelected)
        {
            SelectStore = selectStore;
            // ContainsProduct holds the pickup-today flag, not a stock check.
            ContainsProduct = pickUpToday;
            StoreAvailabilityText = PickUpWhen(storeListing.Availability?.PickupDate ?? "LATER");
        }

        private static string PickUpWhen(string when)
        {
            return string.Format(Tools.Strings.PickupWhen, when);
        }

        protected override async Task SelectAsync()
        {
            await base.SelectAsync();
            // The callback runs only after the base selection has finished.
            var response = new SelectedStoreAvailability(Store, ContainsProduct);
            await SelectStore(response);
        }
    }
}
