using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Xamarin.Essentials;
#nullable enable

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// The base class for a store cell.
    /// </summary>
    public abstract class BaseStoreCellViewModel : BaseAddressCellViewModel, IHandleSelection
    {
        public readonly Store Store;
        private string _distanceInMiles;
        private string _storeLogo;
        private double _latitude;
        private double _longitude;
        private bool _isMyStore;
        
        /// <summary>
        /// What to do when the cell is selected.
        /// </summary>
        public abstract Func<Task>? OnCellSelected { get; }

        /// <summary>
        /// Something based on the type of cell.
        /// </summary>
        public bool HandleSelection => true;
        
        /// <summary>
        /// A double to represent the distance between this store and the users phone. 
        /// </summary>
        public double Distance { get; private set; }

        /// <summary>
        /// Has no SetProperty, so ListItems raises the change notification by hand on every set,
        /// even when the value is unchanged.
        /// </summary>
        ObservableCollection<HoursViewModel>? _listItems { get; set; }

        /// <summary>
        /// Formatted opening hours to show in the store card.
        /// </summary>
        public ObservableCollection<HoursViewModel>? ListItems
        {
            get => _listItems;
            set
            {
                _listItems = value;
                RaisePropertyChanged(() => ListItems);
            }
        }

        /// <summary>
        /// A formatted miles string to display when the store is presented in a view with a map. 
        /// </summary>
        public string DistanceInMiles
        {
            get => _distanceInMiles;
            set => SetProperty(ref _distanceInMiles, value);
        }
        
        /// <summary>
        /// The logo to show on the card when the store does not return a logo of it's own.
        /// </summary>
        public string StoreLogo
        {
            get => _storeLogo;
            set => SetProperty(ref _storeLogo, value);
        }

        /// <summary>
        /// The latitude of the store to use when displayed with a map.
        /// </summary>
        public double Latitude
        {
            get => _latitude;
            set => SetProperty(ref _latitude, value);
        }

        /// <summary>
        /// The longitude of the store to use when displayed with a map.
        /// </summary>
        public double Longitude
        {
            get => _longitude;
            set => SetProperty(ref _longitude, value);
        }

        /// <summary>
        /// Marked if this store is the users preferred store.
        /// </summary>
        public bool IsMyStore
        {
            get => _isMyStore;
            set => SetProperty(ref _isMyStore, value);
        }

        public bool VisibleOnMap
        {
            get => _visibileOnMap;
            set => SetProperty(ref _visibileOnMap, value);
        }

        private bool _visibileOnMap = true;

        /// <summary>
        /// currentLocation is not marked nullable, yet null is handled: the distance then comes
        /// from the store listing and the miles text is left empty.
        /// </summary>
        protected BaseStoreCellViewModel(Store storeListing, Location currentLocation, bool isMyStore = false)
        {
            Store = storeListing;
            AddressLine1 = storeListing.GetFullStreet;
            AddressLine2 = storeListing.GetCityStateZip;

            if (currentLocation == null)
            {
                Distance = storeListing.Distance;
                DistanceInMiles = string.Empty;
            }
            else
            {
                Distance = GeolocationHelpers.Distance(
                    currentLocation.Latitude,
                    currentLocation.Longitude,
                    storeListing.Latitude,
                    storeListing.Longitude,
                    GeolocationHelpers.Unit.Miles);

                // One decimal place, for example 3.456 becomes "3.5 mi.".
                DistanceInMiles = Distance.ToString("F1") + " mi.";
            }

            Latitude = storeListing.Latitude;
            Longitude = storeListing.Longitude;
            IsMyStore = isMyStore;
            StoreLogo = "img_bluelogo";
            // The display name combines the store name and Id, for example "Pool Shop - Store:
            // 17".
            StoreName = $"{storeListing.Name} - Store: {storeListing.Id}";
        }
    }
}
