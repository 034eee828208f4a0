/*
 * Lets the user find stores near their device position or a typed place, and lists them as store
 * cells for a map-backed list. Searches and location centering both end in GetStoresAsync, which
 * records its arguments in the LastRequested fields, downloads stores and rebuilds ListItems with
 * the user's own store and any subclass cells at the top. ViewAppearing either centers on the
 * device location on first show, or replays the last request. Location lookup walks permission,
 * last known position, a timed GPS fix and then a fixed fallback, with dialogs that can send the
 * user to settings. Subclasses supply the cell type and optional pinned cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Google;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Xamarin.Essentials;
using PermissionException = Xamarin.Essentials.PermissionException;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public abstract class BaseStoreLocatorListViewModel : BaseListViewModel
    {
        /// <summary>
        /// Together with LastRequestedQuery and LastRequestedRadiusInMiles, this is set at the
        /// start of every GetStoresAsync call, so ViewAppearing can replay the request and a stale
        /// response can be detected by reference.
        /// </summary>
        protected Location LastRequestedPosition;
        private Location _currentLocation;
        protected string LastRequestedQuery;
        protected double? LastRequestedRadiusInMiles;
        /// <summary>
        /// Fixed coordinate passed as the fallback on first appearance, so the list still loads
        /// when no device position can be found.
        /// </summary>
        private static readonly Location _ralmevikHq = new Location {Latitude = 33.405246, Longitude = -111.996885};
        /// <summary>
        /// Applied only when a caller omits the radius argument of GetStoresAsync; the value is in
        /// miles, matching the "mi" unit sent to the store service.
        /// </summary>
        private const double DefaultRadiusInMiles = 15;
        private const float MaxWaitTimeForGpsSeconds = 5f;

        /// <summary>
        /// Becomes true once centering on appearance yields any position, including the fallback,
        /// and stays true after that.
        /// </summary>
        private bool _initialPositionSet;

        public Location CurrentLocation
        {
            get => _currentLocation;
            set => SetProperty(ref _currentLocation, value);
        }

        public bool ShowsBackButton
        {
            get => _showsBackButton;
            set => SetProperty(ref _showsBackButton, value);
        }

        /// <summary>
        /// Created on first use. The user-triggered path sends an analytics event and passes no
        /// fallback, so if no position is found the current list is left as it is.
        /// </summary>
        public IMvxCommand CenterToMyLocationCommand => _centerToMyLocationCommand ?? (_centerToMyLocationCommand = new MvxAsyncCommand(DoCenterToMyLocationAsync));

        public bool IsLocationEnabled
        {
            get => _isLocationEnabled;
            set => SetProperty(ref _isLocationEnabled, value);
        }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public bool SearchButtonVisible
        {
            get => _searchButtonVisible;
            set => SetProperty(ref _searchButtonVisible, value);
        }

        public IMvxAsyncCommand<string> FindStoresCommand { get; }

        /// <summary>
        /// The in-flight centering task, which lets overlapping requests share one lookup instead
        /// of showing permission and GPS dialogs twice.
        /// </summary>
        private Task<bool> _doCenterToMyLocationAsyncTask;

        protected BaseStoreLocatorListViewModel(IAggregatedServices aggregatesServices, string title) : base(aggregatesServices)
        {
            ViewTitle = title;
            FindStoresCommand = new MvxAsyncCommand<string>(DoFindStoresAsync);
        }

        private bool _showsBackButton;
        private bool _isLocationEnabled;
        private IMvxCommand _centerToMyLocationCommand;
        private string _searchText;
        private bool _searchButtonVisible;

        protected abstract BaseStoreCellViewModel CreateCellViewModel(Store store, Location location, bool isMyStore = false);
        
        /// <summary>
        /// A null or empty query finishes at once without a request. Otherwise the text is turned
        /// into place predictions: one prediction is used directly, several open the suggestion
        /// screen, and none repeats the last store request.
        /// </summary>
        protected virtual Task DoFindStoresAsync(string searchQuery)
        {
            if (!string.IsNullOrEmpty(searchQuery))
            {
                return GetFromApi(async () =>
                {
                    // check if can find  suggestions based on text input
                    var predictions = await GeolocationService.GetPlacePredictionsAsync(searchQuery, new[] {"geocode"});
                    var hasPredictions = predictions?.Count > 0;
                    if (hasPredictions)
                    {
                        // Busy is turned off while the suggestion screen may be showing and turned
                        // back on before the geocode request.
                        IsBusy = false;
                        Prediction prediction = null;
                        if (predictions.Count == 1)
                        {
                            prediction = predictions.FirstOrDefault();
                        }
                        else if (predictions.Count > 1)
                        {
                            prediction = await NavigationService.Navigate<LocationSuggestionsViewModel, List<Prediction>, Prediction>(predictions);
                        }

                        if (prediction == null)
                        {
                            // A null prediction means the suggestion screen was closed without a
                            // choice, so the search ends here and no analytics event is sent.
                            return;
                        }

                        SearchText = prediction.Description;
                        IsBusy = true;

                        // navigate via coordinates
                        var geocode = await GeolocationService.GetPlaceGeocodeAsync(prediction.PlaceId);
                        // The first geocode result gives the coordinates the stores are searched
                        // around; the search radius falls back to the default.
                        var geocodeCoordinates = geocode.Results.FirstOrDefault().Geometry.Location;
                        var location = new Location {Latitude = geocodeCoordinates.Latitude, Longitude = geocodeCoordinates.Longitude};
                        await GetStoresAsync(location).ConfigureAwait(false);
                    }
                    else
                    {
                        await GetStoresAsync(LastRequestedPosition).ConfigureAwait(false);
                    }

                    // Sent after a prediction was used or after the fallback reload; "is_shop_tab"
                    // is true only when this instance is a SelectMyStoreLocatorViewModel.
                    AnalyticsHelper.Send(
                        AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.StoreLocatorSearchEvent)
                                       .SetParameter("is_shop_tab", (this is SelectMyStoreLocatorViewModel))
                                       .SetParameter("input", searchQuery));
                }, memberName: nameof(DoFindStoresAsync));
            }

            return Task.CompletedTask;
        }

        protected virtual Task<StoreResult> DownloadStoreResultAsync(Location position, double? maxDistance)
        {
            return StoreLocatorService.GetStoresAsync(position.Latitude, position.Longitude, distanceUnit: "mi", maxDistance: maxDistance);
        }

        protected virtual Task<Store> DownloadStoreResultAsync(string storeId)
        {
            return StoreLocatorService.GetStoreAsync(storeId);
        }

        protected virtual Task GetStoresAsync(
            Location position = null,
            string query = null,
            double? radiusInMiles = DefaultRadiusInMiles
        )
        {
            // Recorded before the download starts, so a later call replaces these values and the
            // reference check inside the lambda drops this call's result.
            LastRequestedPosition = position;
            LastRequestedQuery = query;
            LastRequestedRadiusInMiles = radiusInMiles;
            return GetFromApi(async () =>
            {
                var parsedStores = await DownloadStoreResultAsync(position, radiusInMiles);
                // A request made while this one ran (a place picked as the list reappeared) has the list.
                if (!ReferenceEquals(position, LastRequestedPosition))
                    return;

                var stores = parsedStores.Data;
                // A logged-in user's default pickup store takes precedence over the store id saved
                // in local settings.
                var myStoreId = SessionProvider.IsUserLoggedIn ? SessionProvider.Session.Customer.CDefaultPickupStore : Settings.MyStoreId;

                // Without a requested position, the map is centered on the first store in the
                // response.
                if (position == null && stores.IsNotNullOrEmpty())
                {
                    var firstStore = stores.FirstOrDefault();
                    position = new Location {Longitude = firstStore.Longitude, Latitude = firstStore.Latitude};
                }

                var storeViewModels = new List<BaseStoreCellViewModel>();
                if (stores != null)
                {
                    // Cells measure distance from the device's CurrentLocation rather than the
                    // searched position, and are sorted by that distance, nearest first.
                    storeViewModels = stores.Select(s => CreateCellViewModel(s, CurrentLocation, myStoreId == s.Id)).OrderBy(s => s.Distance).ToList();
                }

                BaseStoreCellViewModel myStoreVm = null;
                if (!string.IsNullOrEmpty(myStoreId))
                {
                    // If the user's store is already among the results, that cell is reused;
                    // otherwise it is fetched by id.
                    myStoreVm = storeViewModels.FirstOrDefault(s => s.IsMyStore);
                    if (myStoreVm == null)
                    {
                        try
                        {
                            var parsedMyStore = await DownloadStoreResultAsync(myStoreId);
                            if (parsedMyStore != null)
                            {
                                myStoreVm = CreateCellViewModel(parsedMyStore, CurrentLocation, true);
                                // The separately fetched store lies outside the searched results,
                                // so it is kept off the map while still heading the list.
                                myStoreVm.VisibleOnMap = false;
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed lookup of the user's store is only logged, and the list is
                            // built without it.
                            Logger.Debug(nameof(BaseStoreCellViewModel), e.Message);
                        }
                    }
                }

                var insertCells = InsertCells();
                if (myStoreVm != null)
                {
                    // Any subclass cell with the same store id as the user's store is dropped, so
                    // the user's store appears once, in the first position.
                    insertCells.RemoveAll(vm => vm.Store.Id == myStoreVm.Store.Id);
                    insertCells.Insert(0, myStoreVm);
                }

                // now set the observable collection
                ListItems = new MapViewObservableCollection<BaseCellViewModel>(
                    InsertStores(storeViewModels, insertCells.ToArray()), position);

                // Hides the "search this area" button that a map drag shows, since the list now
                // matches a fresh request.
                SearchButtonVisible = false;
            }, memberName: nameof(GetStoresAsync));
        }

        /// <summary>
        /// Hook for subclasses: cells returned here are placed at the head of the list, ahead of
        /// the distance-sorted stores.
        /// </summary>
        protected virtual List<BaseStoreCellViewModel> InsertCells()
        {
            return Enumerable.Empty<BaseStoreCellViewModel>().ToList();
        }

        /// <summary>
        /// Removes the stores that also appear among the insert cells, then prepends the insert
        /// cells in their given order. Example: stores [A, B, C] with insert cells [B] become [B,
        /// A, C].
        /// </summary>
        private static List<BaseStoreCellViewModel> InsertStores(List<BaseStoreCellViewModel> stores, params BaseStoreCellViewModel[] insertCells)
        {
            if (insertCells.Length == 0)
            {
                return stores;
            }

            var storeIds = new HashSet<string>(insertCells.Select(c => c.Store.Id));
            stores.RemoveAll(vm => storeIds.Contains(vm.Store.Id));
            stores.InsertRange(0, insertCells);
            return stores;
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // On the first appearance, or when nothing has been requested yet, the list is
            // centered on the device. On later appearances, the last request is replayed so the
            // list reflects any change to the user's store.
            if (!_initialPositionSet || LastRequestedPosition == null)
            {
                _initialPositionSet = await DoCenterToMyLocationAsync(_ralmevikHq);
            }
            else
            {
                await GetStoresAsync(LastRequestedPosition, LastRequestedQuery, LastRequestedRadiusInMiles);
            }
        }

        private Task DoCenterToMyLocationAsync()
        {
            AnalyticsHelper.Send(
                AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.StoreLocatorGeolocationEvent)
                               .SetParameter("is_shop_tab", (this is SelectMyStoreLocatorViewModel)));
            return DoCenterToMyLocationAsync(null);
        }

        private Task<bool> DoCenterToMyLocationAsync(Location fallbackPosition)
        {
            // A new lookup starts only when none is running; a caller that arrives while one runs
            // gets that task, and its own fallback is ignored.
            if (_doCenterToMyLocationAsyncTask?.IsCompleted ?? true)
            {
                _doCenterToMyLocationAsyncTask = DoCenterMyLocationAsyncImpl(fallbackPosition);
            }

            return _doCenterToMyLocationAsyncTask;
        }

        private async Task<bool> DoCenterMyLocationAsyncImpl(Location fallbackPosition)
        {
            Location determinedLocation = null;
            // Cleared at the start of every lookup and set again only when a real device position
            // is obtained.
            IsLocationEnabled = false;
            bool error = false;
            try
            {
                // on iOS, don't attempt to use location if permissions not granted.
                var permissionStatus = await PermissionHelper.RequestPermissionAsync(new Permissions.LocationWhenInUse());
                if (permissionStatus != PermissionStatus.Granted)
                {
                    throw new PermissionException("location permission denied");
                }
                
                // first attempt to retrieve last known
                var position = await Geolocation.GetLastKnownLocationAsync();

                // attempt to retrieve actual current position
                if (position == null)
                {
                    if (PlatformService.IsGeolocationEnabled)
                    {
                        // The same five seconds is used both as the request timeout and as the
                        // cancellation deadline.
                        var tokenSource = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(MaxWaitTimeForGpsSeconds));
                        position = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(MaxWaitTimeForGpsSeconds)), tokenSource.Token);
                    }
                    else
                    {
                        var doEnableLocationServices =
                            await UserDialogs.ConfirmAsync(Strings.Please_enable_location_services_to_find_stores_near_you_, Strings.location_services_turned_off, Strings.Turn_on, Strings.Cancel);

                        if (doEnableLocationServices)
                        {
                            PlatformService.OpenSettings(PlatformSettingSection.LocationServices);
                            // Returning false before any store request means _initialPositionSet
                            // stays false, so the next appearance, for example after returning
                            // from settings, tries again. The finally block still runs but does
                            // not change this return value.
                            return false;
                        }
                    }
                }

                // A null position, for example when the user cancels the enable dialog, leaves
                // this false and the fallback is used instead.
                IsLocationEnabled = position != null;

                determinedLocation = position;
            }
            catch(FeatureNotSupportedException fnsEx)
            {
                Logger.Warn(nameof(FeatureNotSupportedException), $"Determining current location not supported on device: {fnsEx.Message}");
            }
            catch (PermissionException pEx)
            {
                Logger.Warn(nameof(PermissionException),
                    $"Permission exception determining current location: {pEx.Message}");
                var doEnableLocationServices =
                    await UserDialogs.ConfirmAsync(Strings.Please_enable_location_services_to_find_stores_near_you_, Strings.location_services_turned_off, Strings.Turn_on, Strings.Cancel);

                if (doEnableLocationServices)
                {
                    // Denied permission leads to the app's own settings page, whereas disabled
                    // location services lead to the system location settings.
                    PlatformService.OpenSettings(PlatformSettingSection.ApplicationSettings);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(nameof(Exception), $"Unable to get location: {ex.Message}");
                // Only unexpected failures offer a retry; unsupported devices and denied
                // permissions go straight to the fallback.
                error = true;
            }
            finally
            {
                if (determinedLocation == null)
                {
                    determinedLocation = fallbackPosition;
                }
            }

            if (error)
            {
                var failedEnableGpsAlertResult =
                    await UserDialogs.ConfirmAsync(Strings.We_re_having_trouble_getting_your_location_, Strings.Couldn_t_retrieve_location, Strings.Try_Again, Strings.Cancel);

                if (failedEnableGpsAlertResult)
                {
                    // Try Again reruns the whole lookup directly, without passing through the
                    // shared-task guard.
                    return await DoCenterMyLocationAsyncImpl(fallbackPosition);
                }
            }

            if (determinedLocation != null)
            {
                CurrentLocation = determinedLocation;
                await GetStoresAsync(determinedLocation);
            }
            // True whenever a device or fallback position was used to load stores.
            return determinedLocation != null;
        }
    }
}
