/*
 * Adds a Map/List toggle and a Google map to the store-locator list screen. In OnCreate it creates
 * a SupportMapFragment and a StoreLocatorMapViewDataBindingSource only once, then weakly
 * subscribes to the view model's CurrentLocation. After the first layout of each view, it attaches
 * the map fragment to the child container, or asks the kept fragment for its map again. OnMapReady
 * configures the map and centers it. Location changes move the camera once both a location and a
 * map exist. The selected tab is held in a field, so the Map or List choice survives a view
 * rebuild.
 */
using System;
using System.ComponentModel;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Bindings;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Xamarin.Essentials;
using static Ralmevik.Core.ViewModels.StoreLocator.BaseStoreLocatorViewModel;
using Location = Xamarin.Essentials.Location;
using Color = Android.Graphics.Color;
using MvvmCross.WeakSubscription;
using System.Linq.Expressions;
using Java.Lang;

namespace Ralmevik.Droid.Views.StoreLocator
{
    public abstract class BaseMappedStoreLocatorFragment<TViewModel> : BaseStoreLocatorFragment<TViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener
    where TViewModel:BaseStoreLocatorViewModel
    {
        /// <summary>
        /// Tags for the two segments. _selectedTab starts at 0, so a fresh view shows the map.
        /// </summary>
        private const int _mapTag = 0;
        private const int _listTag = 1;
        private int _selectedTab;
        private const int _usaZoomLevel = 3;
        SupportMapFragment _mapFragment;
        StoreLocatorMapViewDataBindingSource _manager;
        IDisposable _locationChangedToken;

        protected override int FragmentId
        {
            get { return Resource.Layout.MapStoreLocatorList; }
        }
        private static LatLng CenterOfUsa
        {
            get { return new LatLng(39.5, -98.35); }
        }

        [InjectView(Resource.Id.MapContainer)]
        protected RelativeLayout MapContainer { get; set; }
        [InjectView(Resource.Id.MapButton)]
        protected Button MapButton { get; set; }
        [InjectView(Resource.Id.ListButton)]
        protected Button ListButton { get; set; }
        [InjectView(Resource.Id.SearchInRegionButton)]
        protected View SearchInRegionButton { get; set; }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance can outlive its view, so the map fragment and binding source
            // are built only once and reused by later views. OnCreate runs before OnCreateView, so
            // _manager already exists when ApplyBindings binds to it.
            if(_manager == null)
            {
                _mapFragment = SupportMapFragment.NewInstance();
                _manager = new StoreLocatorMapViewDataBindingSource(_mapFragment, Activity, OnMapReady);
            }

            _locationChangedToken = ViewModel.WeakSubscribe(() => ViewModel.CurrentLocation, OnPositionChanged);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The map fragment is added only after the view has been laid out; see OnGlobalLayout.
            view?.ViewTreeObserver?.AddOnGlobalLayoutListener(this);
            // These handlers are removed again in OnDestroyView, so a rebuilt view does not attach
            // them twice.
            MapButton.Click += MapSelected;
            ListButton.Click += ListSelected;
            SearchInRegionButton.Click += SearchInRegionButtonClick;

            // Clearing the transformation method shows the button text as written, not
            // transformed, for example to all caps.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                MapButton.TransformationMethod = null;
                ListButton.TransformationMethod = null;
            }

            // Restores the Map or List choice kept from a previous view of the same fragment.
            SelectTab(_selectedTab);
            
            return view;
        }

        protected override void ApplyBindings(MvxFluentBindingDescriptionSet<BaseRecyclerViewFragment<TViewModel>, TViewModel> set)
        {
            base.ApplyBindings(set);
            // Feeds the list items into the map binding source and routes its marker-click and
            // camera-change events to the view model commands.
            set.Bind(_manager).For(s => s.ItemsSource).To(vm=>vm.ListItems);
            set.Bind(_manager).For(s => s.MapAnnotationClicked).To(vm => vm.MapViewAnnotationClicked);
            set.Bind(_manager).For(s => s.MapViewCameraChanged).To(vm => vm.MapViewDraggedCommand);
            set.Bind(this).For(p => p.ShowsBackButton).To(vm=> vm.ShowsBackButton);
        }

        public void MapSelected(object sender, EventArgs e)
        {
            SelectTab(_mapTag);
            ViewModel.TrackSegmentedControlValueChange(StoreLocatorSegment.Map);
        }

        public void ListSelected(object sender, EventArgs e)
        {
            SelectTab(_listTag);
            ViewModel.TrackSegmentedControlValueChange(StoreLocatorSegment.List);
        }

        public override void OnDestroyView()
        {
            MapButton.Click -= MapSelected;
            ListButton.Click -= ListSelected;
            SearchInRegionButton.Click -= SearchInRegionButtonClick;
            this.ClearAllBindings();
            base.OnDestroyView();
        }

        public void OnGlobalLayout()
        {
            // The listener removes itself, so this runs once per created view.
            View?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);
            if(ChildFragmentManager.FindFragmentByTag("SupportMapFragment")==null)
            {
                // GoogleMap is cleared until the new fragment reports its map through OnMapReady.
                GoogleMap = null;
                var ft = ChildFragmentManager.BeginTransaction();
                ft.Add(Resource.Id.map_fragment_container, _mapFragment.JavaCast<AndroidX.Fragment.App.Fragment>(), "SupportMapFragment");
                // Commits even if the activity state has already been saved; the addition can be
                // lost on restore.
                ft.CommitAllowingStateLoss();
            }
            // A view rebuilt from the back stack has a new map in the kept map fragment.
            else
                _mapFragment.GetMapAsync(_manager);
        }

        /// <summary>
        /// Disables the built-in my-location button and the map toolbar, then zooms out to the
        /// fixed center at level 3. It then calls OnPositionChanged, so a location that arrived
        /// before the map was ready is applied now.
        /// </summary>
        void OnMapReady(GoogleMap gm)
        {
            GoogleMap = gm;
            gm.UiSettings.MyLocationButtonEnabled = false;
            gm.MyLocationEnabled = IsLocationEnabled;
            gm.UiSettings.MapToolbarEnabled = false;
            gm.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(CenterOfUsa, _usaZoomLevel));
            OnPositionChanged(null, null);

        }

        private void OnPositionChanged(object sender, PropertyChangedEventArgs e)
        {
            var lastCurrentLocation = ViewModel.CurrentLocation;

            // Called both by the location subscription and by OnMapReady; whichever happens last
            // moves the camera. The zoom level comes from the binding source's CalculatedZoom.
            if (lastCurrentLocation != null && GoogleMap != null)
            {
                _manager.SetCurrentPosition(lastCurrentLocation);
                GoogleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(lastCurrentLocation.Latitude, lastCurrentLocation.Longitude), (float)_manager.CalculatedZoom));
            }
        }

        void SelectTab(int tag)
        {
            // Both buttons are updated, so exactly one shows as selected for tag 0 or 1. Other
            // values deselect both and leave visibility unchanged.
            MapButton.Selected = tag == _mapTag;
            ListButton.Selected = tag == _listTag;

            if (tag.Equals(_mapTag))
            {
                // Invisible rather than Gone keeps the hidden view's space in the layout.
                recyclerView.Visibility = ViewStates.Invisible;
                MapContainer.Visibility = ViewStates.Visible;
            }
            else if (tag.Equals(_listTag))
            {
                recyclerView.Visibility = ViewStates.Visible;
                MapContainer.Visibility = ViewStates.Invisible;
            }

            _selectedTab = tag;
        }

        protected override void OnSearchActionSelected(string text)
        {
            // Clears the binding source's user-dragged flag before the text search runs.
            _manager.SetUserCameraDragged(false);
            base.OnSearchActionSelected(text);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (ShowsBackButton)
                return;
            
            base.OnCreateOptionsMenu(menu, inflater);
        }

        private void SearchInRegionButtonClick(object sender, EventArgs e)
        {
            var map = GoogleMap;
            // Does nothing until a map has been delivered.
            if(map == null)
            {
                return;
            }
            // The search region is the camera's target point, with the radius GetVisibleRadius
            // returns for the current view, both passed to FindStoresInRegionCommand.
            var center = map.CameraPosition;
            var position = new Location() 
                                { 
                                    Latitude = center.Target.Latitude,
                                    Longitude = center.Target.Longitude
                                };
            var radius = map.GetVisibleRadius();
            
            ViewModel.FindStoresInRegionCommand.Execute(new MapViewRegionArgs(){ Position = position, Radius = radius});
        }
    }
}
