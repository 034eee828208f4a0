/*
 * A MapKit delegate base that mirrors a bound item collection onto an MKMapView as annotations and
 * forwards map events to bound ICommands. Setting ItemsSource subscribes to collection-change
 * events; adds, removes and replaces are applied item by item, and any other change rebuilds
 * everything. _annotations maps each source item to its annotation so that removal can find it.
 * Each annotation change clears _isMapRenderedCalled, so the next DidFinishRenderingMap runs
 * BERenderingMap once. Animated region changes set _mapChangedFromUserInteraction, collection
 * changes clear it, and deselection reports it as IsUserInitiated. Derived classes supply
 * CreateAnnotation.
 */
using System;
using System.Collections;
using Ralmevik.iOS.CustomControls;
using MapKit;
using MvvmCross.Binding.Attributes;
using MvvmCross.Platforms.Ios.Binding.Views;
using Foundation;
using System.Collections.Specialized;
using AuthenticationServices;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using CoreLocation;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public abstract partial class MKMapViewDelegateBindingSource : MKMapViewDelegate
    {
        /// <summary>
        /// The current bound collection. It is kept so the collection-change handler can be
        /// detached from it when a new source arrives.
        /// </summary>
        private IEnumerable _itemsSource;
        private IDisposable _subscription;
        /// <summary>
        /// False after any annotation change; DidFinishRenderingMap sets it true, so BERenderingMap
        /// runs only on the first render after each change.
        /// </summary>
        private bool _isMapRenderedCalled;
        /// <summary>
        /// Set by animated region changes and cleared by collection changes;
        /// DidDeselectAnnotationView reads it.
        /// </summary>
        private bool _mapChangedFromUserInteraction;
        protected readonly MKMapView _mapView;
        /// <summary>
        /// Keyed by the source item. An item added twice keeps the annotation made last.
        /// </summary>
        public Dictionary<object, MKAnnotation> _annotations = new();
        private ICommand _mapReadyCommand;
        private ICommand _mapViewCameraChanged;
        private ICommand _mapLocationChangedCommand;
        private ICommand _mapAnnotationClicked;

        /// <summary>
        /// The command properties have setters only, for binding. A command that was never set is
        /// skipped wherever it would be executed.
        /// </summary>
        public ICommand MapReadyCommand
        {
            set => _mapReadyCommand = value;
        }

        public ICommand MapViewCameraChanged
        {
            set => _mapViewCameraChanged = value;
        }

        public ICommand MapLocationChangedCommand
        {
            set => _mapLocationChangedCommand = value;
        }

        public ICommand MapAnnotationClicked
        {
            set => _mapAnnotationClicked = value;
        }

        public double DistanceToFarthestStore = 0;
        public Action OnMaxDistanceChanged;
        private bool _mapCentered = false;

        protected MKMapViewDelegateBindingSource(MKMapView mapView)
        {
            _mapView = mapView;
        }

        /// <summary>
        /// Derived classes must implement this to create the view to show on the screen for a new item in the list
        /// </summary>
        protected abstract MKAnnotation CreateAnnotation(object item);

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            set => SetItemsSource(value);
        }

        /// <summary>
        /// Computes a map span about 1 km across centred on latitude: 500 m is turned into an angle
        /// on a sphere of radius 6378137 m and moved north and south (bearings 0 and π), and each
        /// span is twice the larger offset. At the equator 500/6378137 ≈ 7.84e-5 rad ≈ 0.00449°, so
        /// latDelta ≈ 0.00898°. Near latitude 60° the east offset doubles to about 0.00898° because
        /// cos 60° = 0.5, so longDelta ≈ 0.0180°.
        /// </summary>
        public void CalculateDeltas(float latitude, out float latDelta, out float longDelta)
        {
            float north = (float)Math.Asin(
                    Math.Sin((float)Math.PI / 180 * latitude) * Math.Cos(500 / 6378137.0) +
                    Math.Cos((float)Math.PI / 180 * latitude) * Math.Sin(500 / 6378137.0) * Math.Cos(0 * Math.PI)) *
                180 / (float)Math.PI;
            float south = (float)Math.Asin(
                    Math.Sin((float)Math.PI / 180 * latitude) * Math.Cos(500 / 6378137.0) +
                    Math.Cos((float)Math.PI / 180 * latitude) * Math.Sin(500 / 6378137.0) * Math.Cos(1 * Math.PI)) *
                180 / (float)Math.PI;
            float latNorth = 2 * (north - latitude);
            float latSouth = 2 * (latitude - south);

            //calculate latitude and longitude offset
            latDelta = latNorth > latSouth ? latNorth : latSouth;

            // The east/west values are longitude offsets at bearings of 90° and 270°, measured
            // from longitude 0.
            float east = (float)Math.Atan2(
                    Math.Sin(0.5 * Math.PI) * Math.Sin(500 / 6378137.0) * Math.Cos((float)Math.PI / 180 * latitude),
                    Math.Cos(500 / 6378137.0) - Math.Sin((float)Math.PI / 180 * latitude) * Math.Sin((float)Math.PI / 180 * latitude) * Math.Cos(500 / 6378137.0)) *
                180 / (float)Math.PI;
            float west = (float)Math.Atan2(
                    Math.Sin(1.5 * Math.PI) * Math.Sin(500 / 6378137.0) * Math.Cos((float)Math.PI / 180 * latitude),
                    Math.Cos(500 / 6378137.0) - Math.Sin((float)Math.PI / 180 * latitude) * Math.Sin((float)Math.PI / 180 * latitude) * Math.Cos(500 / 6378137.0)) *
                180 / (float)Math.PI;
            float lngEast = 2 * east;
            // west comes out negative, so it is negated before the two sides are compared.
            float lngWest = 2 * -west;

            //calculate latitude and longitude offset
            longDelta = lngEast > lngWest ? lngEast : lngWest;
        }

        /// <summary>
        /// The same reference again is a no-op. Otherwise the handler moves from the old collection
        /// to the new one before the full reload, and a null value leaves the map with no tracked
        /// annotations.
        /// </summary>
        protected virtual void SetItemsSource(IEnumerable value)
        {
            if (ReferenceEquals(_itemsSource, value))
            {
                // Already running with this ItemSource
                return;
            }

            var oldItems = _itemsSource as INotifyCollectionChanged;
            if (oldItems != null)
                oldItems.CollectionChanged -= OnItemsSourceCollectionChanged;

            _itemsSource = value;
            var newItems = _itemsSource as INotifyCollectionChanged;
            if (newItems != null)
                newItems.CollectionChanged += OnItemsSourceCollectionChanged;

            ReloadAllAnnotations();
        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // changes will cause the call to DidSelectAnnotationView to set the selected latlong.
            _mapChangedFromUserInteraction = false;

            // Move and Reset reach the default branch and rebuild every annotation. A Replace is
            // handled as a removal followed by an addition.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddAnnotations(e.NewItems);

                    break;

                case NotifyCollectionChangedAction.Remove:
                    RemoveAnnotations(e.OldItems);

                    break;

                case NotifyCollectionChangedAction.Replace:
                    RemoveAnnotations(e.OldItems);
                    AddAnnotations(e.NewItems);

                    break;

                default:
                    ReloadAllAnnotations();

                    break;
            }
        }

        /// <summary>
        /// Removes every tracked annotation from the map, empties the dictionary and clears the
        /// render flag, then adds one annotation per item in the current source when there is one.
        /// </summary>
        protected virtual void ReloadAllAnnotations()
        {
            _mapView.DidFailToLocateUser += (sender, e) =>
            {
                SetBoundsToStores(_mapView, false);
            };

            foreach (var item in _annotations)
                _mapView.RemoveAnnotation(item.Value);
            _annotations.Clear();

            _isMapRenderedCalled = false;
            if (_itemsSource == null)
                return;

            AddAnnotations(_itemsSource);
        }

        /// <summary>
        /// The render flag is cleared even when there is nothing to remove.
        /// </summary>
        protected virtual void RemoveAnnotations(IEnumerable oldItems)
        {
            _isMapRenderedCalled = false;
            if (oldItems == null || !oldItems.Cast<object>().Any())
                return;

            foreach (var item in oldItems)
                RemoveAnnotationFor(item);
        }

        /// <summary>
        /// Items with no tracked annotation are ignored.
        /// </summary>
        protected virtual void RemoveAnnotationFor(object item)
        {
            if (_annotations.TryGetValue(item, out var annotation))
            {
                _mapView.RemoveAnnotation(annotation);
                _annotations.Remove(item);
            }
        }

        /// <summary>
        /// Any() enumerates the items once before the loop enumerates them again.
        /// </summary>
        protected virtual void AddAnnotations(IEnumerable newItems)
        {
            _isMapRenderedCalled = false;
            if (newItems == null || !newItems.Cast<object>().Any())
                return;

            foreach (var item in newItems)
                AddAnnotationFor(item);
        }

        /// <summary>
        /// CreateAnnotation always makes a new annotation; an item already held is keyed to the new
        /// one.
        /// </summary>
        protected virtual void AddAnnotationFor(object item)
        {
            // Even if we already have this in our collection we still want to create another annotation for it
            var newAnnotation = CreateAnnotation(item);
            // The annotation is added to the map before it is recorded, and the indexer overwrites
            // an existing key rather than throwing on a duplicate.
            _mapView.AddAnnotation(newAnnotation);
            _annotations[item] = newAnnotation;
        }

        /// <summary>
        /// Does nothing when the command is null or CanExecute returns false.
        /// </summary>
        protected virtual async void ExecuteCommand(ICommand command, object parameter)
        {
            if (command?.CanExecute(parameter) ?? false)
                command.Execute(parameter);
        }

        /// <summary>
        /// Event when the map screen is ready after rendering
        /// </summary>
        public override void DidFinishRenderingMap(MKMapView mapView, bool fullyRendered)
        {
            // Runs BERenderingMap only on the first render after an annotation change. The custom
            // event is sent on every render.
            if (!_isMapRenderedCalled)
                BERenderingMap();

            _isMapRenderedCalled = true;
            ErrorHandling.SendCustomEvent("DidFinishRenderingMap");
        }

        public override void DidUpdateUserLocation(MKMapView mapView, MKUserLocation userLocation)
        {
            // Until _mapCentered is set, every location update fits the map to the stores again.
            if (!_mapCentered)
                SetBoundsToStores(mapView);
        }

        public override void RegionWillChange(MKMapView mapView, bool animated)
        {
            // Only animated changes are counted as user interaction.
            if (animated)
                _mapChangedFromUserInteraction = true;
        }

        public override void RegionChanged(MKMapView mapView, bool animated)
        {
            // The camera command runs only for animated changes with a centre strictly inside ±180
            // longitude and ±90 latitude, so a centre lying exactly on either limit is not
            // reported.
            if (animated && Math.Abs(mapView.Region.Center.Longitude) < 180 && Math.Abs(mapView.Region.Center.Latitude) < 90)
                _mapViewCameraChanged?.Execute(new CLLocationCoordinate2D(mapView.Region.Center.Latitude, mapView.Region.Center.Longitude));
        }

        /// <summary>
        /// Recenters without animation unless the annotation is feature-switched and not selected.
        /// The click command then receives the annotation and its coordinate converted into the map
        /// view's own point space.
        /// </summary>
        private void GoToDetails(BaseAnnotation annotation)
        {
            if (!annotation.FeatureSwitched || annotation.IsSelected)
                _mapView.SetCenterCoordinate((CLLocationCoordinate2D)annotation.Coordinate, false);

            _mapAnnotationClicked?.Execute(
                new StoreLibraryAnnotationClickedInput()
                {
                    Annotation = annotation,
                    LastClickedLocation = _mapView.ConvertCoordinate(annotation.Coordinate, _mapView)
                });
        }

        public override void DidSelectAnnotationView(MKMapView mapView, MKAnnotationView view)
        {
            // Cases are tried in order, and the first type that matches wins. A view of none of
            // these types triggers nothing.
            switch (view)
            {
                case StoreLocationAnnotation annotationView:
                {
                    // A store view recenters only when its store is feature-switched and the view
                    // is not selected, which is the reverse of the condition in GoToDetails.
                    if (annotationView.Store.IsFeatureSwitched && !annotationView.IsSelected)
                        mapView.SetCenterCoordinate((CLLocationCoordinate2D)annotationView.Coordinate, false);

                    _mapAnnotationClicked?.Execute(
                        new StoreLibraryAnnotationClickedInput()
                        {
                            Annotation = annotationView,
                            LastClickedLocation = _mapView.ConvertCoordinate(annotationView.Coordinate, _mapView)
                        });
                }

                break;

                case ClusteredLocationAnnotation clusteredAnnotationView:
                {
                    // A cluster is recentred with animation before the click is reported.
                    mapView.SetCenterCoordinate(clusteredAnnotationView.Coordinate, true);
                    _mapAnnotationClicked?.Execute(
                        new StoreLibraryAnnotationClickedInput()
                        {
                            Annotation = clusteredAnnotationView,
                            LastClickedLocation = _mapView.ConvertCoordinate(clusteredAnnotationView.Coordinate, _mapView)
                        });
                }

                break;

                case MapLocation locationAnnotationView:
                {
                    // Map locations report their Position rather than their Coordinate, and the
                    // map is not moved.
                    _mapAnnotationClicked?.Execute(
                        new StoreLibraryAnnotationClickedInput()
                        {
                            Annotation = locationAnnotationView,
                            LastClickedLocation = _mapView.ConvertCoordinate(
                                locationAnnotationView.Position,
                                _mapView
                            )
                        });
                }

                break;

                case BaseAnnotation annotation:
                {
                    GoToDetails(annotation);
                }

                break;
            }
        }

        public override void DidDeselectAnnotationView(MKMapView mapView, MKAnnotationView view)
        {
            // Only store views report deselection. IsUserInitiated is true only when the last
            // region change was animated after the most recent collection change and no annotation
            // is still selected.
            if (view is StoreLocationAnnotation annotationView)
            {
                var input = new StoreLibraryAnnotationClickedInput
                {
                    Annotation = annotationView,
                    IsUserInitiated = _mapChangedFromUserInteraction
                        && (mapView.SelectedAnnotations == null || mapView.SelectedAnnotations.Length == 0)
                };

                _mapAnnotationClicked?.Execute(input);
            }
        }
    }
}
