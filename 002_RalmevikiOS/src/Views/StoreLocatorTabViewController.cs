/*
 * Locations tab. It gives BaseMappedStoreLocatorViewController the map, search, segmented control,
 * redo-search and center-on-location views by returning storyboard outlets from its overridden
 * properties, and it maps the store locator row view models to their cells. All logic in this
 * class is that wiring.
 */
using CoreLocation;
using Foundation;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MapKit;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views
{
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxTabPresentation(TabName = "Locations",
                                  TabIconName = "ic_locations_off",
                                  TabSelectedIconName = "ic_locations_on")]
    [Foundation.Register("StoreLocatorTabViewController")]
    public class StoreLocatorTabViewController : BaseMappedStoreLocatorViewController<StoreLocatorTabViewModel>
    {
        /// <summary>
        /// Each override returns an outlet, so it is null until the storyboard has connected it.
        /// </summary>
        protected override NSLayoutConstraint CenterOnLocationBottomLayoutConstraint => CenterOnLocationBottom;

        protected override UIKit.UIButton CenterOnLocation => CenterOnLocationButton;
        protected override MKMapView MapView => Map;

        protected override UIKit.UIView MapContainer => MapContainerView;

        protected override UIKit.UIButton RedoSearchBarButton => RedoSearchButton;

        protected override UIView SearchBarView => SearchBarContainerView;

        protected override UIView SearchView => SearchContainerView;

        protected override UISegmentedControl StoreSegmentedControl => SegmentedControl;

        protected override UIView StoreSegmentedView => SegmentedControlContainerView;
        /// <summary>
        /// The stores list is the table the base list code uses.
        /// </summary>
        public override UITableView TableView => StoresTableView;

        /// <summary>
        /// Store locator row view model types, each paired with the cell that renders it.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<StoreLocatorIntroductionCellViewModel, StoreLocatorIntroductionCell>();
                yield return new CellMapping<StoreLocatorIntroductionHeaderCellViewModel, StoreLocatorIntroductionHeaderCell>();
                yield return new CellMapping<StoreCellViewModel, Ralmevik.iOS.Views.Cells.StoreTableViewCell>();
                yield return new CellMapping<FindYourLocationCellViewModel, FindYourLocationCell>();
                yield return new CellMapping<StoreLocatorHeaderCellViewModel, StoreLocatorHeaderCell>();
            }
        }

        

        /// <summary>
        /// The outlets below are set by the storyboard when it connects the view. The overrides
        /// above return them.
        /// </summary>
        [Outlet]
        UIKit.NSLayoutConstraint CenterOnLocationBottom { get; set; }

        [Outlet]
        UIKit.UIButton CenterOnLocationButton { get; set; }

        [Outlet]
        MapKit.MKMapView Map { get; set; }

        [Outlet]
        UIKit.UIView MapContainerView { get; set; }

        [Outlet]
        UIKit.UIButton RedoSearchButton { get; set; }

        [Outlet]
        UIView SearchBarContainerView { get; set; }

        [Outlet]
        UIView SearchContainerView { get; set; }

        [Outlet]
        UISegmentedControl SegmentedControl { get; set; }

        [Outlet]
        UIView SegmentedControlContainerView { get; set; }

        [Outlet]
        UIKit.UITableView StoresTableView { get; set; }
        void ReleaseDesignerOutlets()
        {
           
        }
    }
}
