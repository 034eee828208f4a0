/*
 * Shows a map-and-list store picker for choosing the user's store, modally inside a navigation
 * controller. The controller owns no logic of its own for the map or the search. It hands each
 * storyboard outlet to the mapped store-locator base through an overriding property, and the base
 * works on those views. The outlets are the map and its container, the center-on-location button
 * and its bottom constraint, the redo-search button, the search views, the segmented control and
 * the stores table. Beyond that it hides the navigation bar on every appearance and draws
 * SelectStoreCellViewModel rows with SelectStoreTableViewCell.
 */
using System;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Tools.Helpers;
using System.Collections.Generic;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Views.Base;
using MapKit;
using UIKit;
using Microsoft.Maui.Platform;
using MvvmCross.Platforms.Ios.Binding;
using Foundation;
using Ralmevik.SAL.ClientFramework.Data.Location;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Views;
using Ralmevik.iOS.Tools.Views.Cells;
using Ralmevik.iOS.Tools.Converters;
using Ralmevik.iOS.Tools;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Binding.Views;
using CoreGraphics;
using MvvmCross.Presenters.Hints;
using Microsoft.Maui.ApplicationModel;
using Ralmevik.Core.Constants;
using MvvmCross.ViewModels;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.Factory;
using Ralmevik.SAL.ClientFramework.Data.Location.Address;
using CoreLocation;
using Ralmevik.iOS.Tools.Managers;

namespace Ralmevik.iOS.Views.StoreLocator;

[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(SelectMyStoreLocatorViewController))]
public class SelectMyStoreLocatorViewController : BaseMappedStoreLocatorViewController<SelectMyStoreLocatorViewModel>
{
    /// <summary>
    /// Outlets connected by name from the designer file; only the overrides below expose them.
    /// </summary>
    [Outlet]
    private NSLayoutConstraint CenterOnLocationBottom { get; set; }
    [Outlet]
    private UIButton CenterOnLocationButton { get; set; }
    [Outlet]
    private MKMapView Map { get; set; }
    [Outlet]
    private UIView MapContainerView { get; set; }
    [Outlet]
    private UIButton RedoSearchButton { get; set; }
    [Outlet]
    private UIView SearchBarContainerView { get; set; }
    [Outlet]
    private UIView SearchContainerView { get; set; }
    [Outlet]
    private UISegmentedControl SegmentedControl { get; set; }
    [Outlet]
    private UIView SegmentedControlContainerView { get; set; }
    [Outlet]
    private UITableView StoresTableView { get; set; }
    /// <summary>
    /// Each override gives the base a view under the name it expects. Unlike the pickup screen, the
    /// search bar and the search area here are two separate containers.
    /// </summary>
    protected override NSLayoutConstraint CenterOnLocationBottomLayoutConstraint => CenterOnLocationBottom;
    protected override UIButton CenterOnLocation => CenterOnLocationButton;
    protected override MKMapView MapView => Map;
    protected override UIView MapContainer => MapContainerView;
    protected override UIButton RedoSearchBarButton => RedoSearchButton;
    protected override UIView SearchBarView => SearchBarContainerView;
    protected override UIView SearchView => SearchContainerView;
    protected override UISegmentedControl StoreSegmentedControl => SegmentedControl;
    protected override UIView StoreSegmentedView => SegmentedControlContainerView;
    public override UITableView TableView => StoresTableView;

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        // Runs on every appearance, after the base, so the bar stays hidden even if something
        // re-showed it; the check skips this when there is no navigation parent.
        if (ParentViewController is UINavigationController navigation)
            navigation.NavigationBar.Hidden = true;
    }

    /// <summary>
    /// The view model lists one SelectStoreCellViewModel a store.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
    {
        new CellMapping<SelectStoreCellViewModel, Ralmevik.iOS.Views.Cells.SelectStoreTableViewCell>(),
    };

    #region Memory Managment
    private void ReleaseDesignerOutlets() { }
    #endregion
}
