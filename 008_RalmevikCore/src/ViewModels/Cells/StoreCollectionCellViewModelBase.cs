/*
 * Defines an abstract base for cells that show a titled list of child cells, and the cell for one
 * store on a map. StoreLocationCellViewModel copies the store's position, address and name into
 * bindable properties, then uses the injected callbacks for its two commands. SetStoreCommand
 * either removes the store as the user's store or sets it as the user's store. Only when the
 * callback reports success does it swap the pin image and the IsMyStore and MakeMyStoreVisible
 * flags together.
 */
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class StoreCollectionCellViewModelBase :  BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title; 
            set => SetProperty(ref _title, value);
        }

        private ObservableCollection<BaseCellViewModel> _listItems { get; set; }
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set
            {
                _listItems = value;
                // Raised on every assignment, even of the same collection, unlike SetProperty,
                // which skips equal values.
                RaisePropertyChanged(() => ListItems);
            }
        }
    }
    public class StoreLocationCellViewModel : BaseCellViewModel
    {
        private MvvmCross.Commands.IMvxCommand _setStoreCommand;
        public MvvmCross.Commands.IMvxCommand SetStoreCommand
        {
            // Commands are created on first read and reused afterwards.
            get => _setStoreCommand ?? (_setStoreCommand = new MvvmCross.Commands.MvxAsyncCommand(() => DoSetMyStore()));
        }

        private MvvmCross.Commands.IMvxCommand _getDirectionsCommand;
        public MvvmCross.Commands.IMvxCommand GetDirectionsCommand
        {
            get => _getDirectionsCommand ?? (_getDirectionsCommand = new MvvmCross.Commands.MvxAsyncCommand(() => GetDirections()));
        }

        private Ralmevik.DTO.Coordinates _coordinates;
        public Ralmevik.DTO.Coordinates Coordinates
        {
            get => _coordinates;
            set => SetProperty(ref _coordinates, value);
        }

        private string _pinImage;
        public string PinImage
        {
            get => _pinImage;
            set => SetProperty(ref _pinImage, value);
        }

        private string _logo;
        public string Logo
        {
            get => _logo;
            set => SetProperty(ref _logo, value);
        }

        private bool _isMyStore;
        public bool IsMyStore
        {
            get => _isMyStore;
            set => SetProperty(ref _isMyStore, value);
        }

        private string _address;
        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        private string _cityStateZip;
        public string CityStateZip
        {
            get => _cityStateZip;
            set => SetProperty(ref _cityStateZip, value);
        }

        private string _storeNumber;
        public string StoreNumber
        {
            get => _storeNumber;
            set => SetProperty(ref _storeNumber, value);
        }

        private bool _makeMyStoreVisible;
        public bool MakeMyStoreVisible
        {
            get => _makeMyStoreVisible;
            set => SetProperty(ref _makeMyStoreVisible, value);
        }
        private readonly Ralmevik.DTO.Salesforce.Store _store;
        private readonly System.Func<Ralmevik.DTO.Salesforce.Store, System.Threading.Tasks.Task<bool>> _setMyStore;
        private readonly System.Func<System.Threading.Tasks.Task<bool>> _removeMyStore;
        private readonly System.Func<System.Threading.Tasks.Task> _getDirections;

        public StoreLocationCellViewModel(Ralmevik.DTO.Salesforce.Store store, System.Func<Ralmevik.DTO.Salesforce.Store, System.Threading.Tasks.Task<bool>> setMyStore, System.Func<System.Threading.Tasks.Task<bool>> removeMyStore, System.Func<System.Threading.Tasks.Task> getDirections, bool isMyStore)
        {
            _store = store;
            Coordinates = new DTO.Coordinates {Latitude = store.Latitude, Longitude = store.Longitude};
            // The pin image reflects IsMyStore and is changed together with it in DoSetMyStore.
            PinImage = isMyStore ? "ic_mystorepin" : "img_storepin";
            Logo = "img_bluelogo";
            IsMyStore = isMyStore;
            Address = store.GetFullStreet;
            CityStateZip = store.GetCityStateZip;
            // For example, a store named Main with Id 12 gives "Main - Store: 12".
            StoreNumber = $"{store.Name} - Store: {store.Id}";

            _removeMyStore = removeMyStore;
            _setMyStore = setMyStore;
            _getDirections = getDirections;
            
            // MakeMyStoreVisible is always the opposite of IsMyStore, and both branches of
            // DoSetMyStore keep it that way.
            MakeMyStoreVisible = !IsMyStore;
        }
        
        private async System.Threading.Tasks.Task DoSetMyStore()
        {
            // The same command toggles: a store already marked as the user's is removed, and any
            // other store is set.
            if (IsMyStore)
            {
                var result = await _removeMyStore();

                // On a false result nothing changes, so the row keeps showing its previous state.
                if (result)
                {
                    PinImage = "img_storepin";
                    IsMyStore = false;
                    MakeMyStoreVisible = true;
                }
            }
            else
            {
                // Exceptions from either callback propagate out of the command and leave the
                // properties unchanged.
                var success = await _setMyStore(_store);

                if (success)
                {
                    PinImage = "ic_mystorepin";
                    IsMyStore = true;
                    MakeMyStoreVisible = false;
                }
            }
        }

        private async System.Threading.Tasks.Task GetDirections()
        {
            // Only awaits the injected callback. The store is not passed, so the callback must
            // already know which store it is for.
            await _getDirections();
        }
    }
}
