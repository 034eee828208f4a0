using System;
using System.Threading.Tasks;
using CoreGraphics;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Tools.Bindings;
using Ralmevik.iOS.View.Base;
using MapKit;
using Microsoft.Maui;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross.Binding.BindingContext;
using UIKit;
using CoreLocation;

namespace Ralmevik.iOS.Views.Base;

/// <summary>
/// Base for store locators that show results both on a map and in a list, switched by a segmented
/// control.
/// </summary>
public abstract partial class BaseMappedStoreLocatorViewController<TViewModel> : BaseStoreLocatorViewController<TViewModel>
    where TViewModel : BaseStoreLocatorViewModel
{
    /// <summary>
    /// Segment indexes of StoreSegmentedControl; SwitchView compares the selected index against
    /// these.
    /// </summary>
    protected const int _mapSegment = 0, _listSegment = 1;

    protected override Location CurrentLocation
    {
        // Bindings can set the location before the map outlet exists, so the map is only refreshed
        // once MapView is non-null.
        set
        {
            base.CurrentLocation = value;

            if (MapView != null)
            {
                UpdateMap();
            }
        }
    }

    protected abstract UIButton RedoSearchBarButton { get; }
    protected abstract NSLayoutConstraint CenterOnLocationBottomLayoutConstraint { get; }
    protected abstract UIButton CenterOnLocation { get; }
    protected abstract MKMapView MapView { get; }
    protected abstract UIView MapContainer { get; }
    protected abstract UISegmentedControl StoreSegmentedControl { get; }
    protected abstract UIView StoreSegmentedView { get; }

    StoreLocatorMapViewDelegateSource _manager;
    bool _initialScaleSet;

    /// <summary>The listed stores: the map shows their pins again whenever the list changes.</summary>
    object Stores
    {
        set
        {
            if (MapView != null)
                UpdateMap();
        }
    }

    /// <summary>
    /// Replaces the map delegate on every call; the new delegate is kept in _manager so it stays
    /// referenced while the map uses it.
    /// </summary>
    void UpdateMap()
    {
        MapContainer.Hidden = EmptyStateVisibility;
        MapView.Delegate = _manager = new StoreLocatorMapViewDelegateSource(ViewModel, this);
    }

    protected override void ApplyBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseListViewController<TViewModel>, TViewModel> set)
    {
        base.ApplyBindings(set);

        set.Bind(RedoSearchBarButton)
           .For(v => v.BindTouch())
           .To(vm => vm.FindStoresInRegionCommand);
        set.Bind(RedoSearchBarButton).For(v => v.Visible()).To(vm => vm.SearchButtonVisible);

        // SearchView and SearchBarView are bound to the same flag (a search is on while there is
        // search text) with one inverted, so exactly one of them shows at a time.
        set.Bind(SearchView).For(v => v.Visible()).To(vm => vm.SearchText).WithConversion("Visibility");
        set.Bind(SearchBarView).For(v => v.Visible()).To(vm => vm.SearchText).WithConversion("InvertedVisibility");

        // The bottom constraint is toggled with ShowRedoSearch, so the centre button sits
        // differently while the redo-search button shows.
        set.Bind(CenterOnLocationBottomLayoutConstraint)
           .For(v => v.ConstraintVisible())
           .To(vm => vm.SearchButtonVisible);

        set.Bind(CenterOnLocation)
           .For(v => v.BindTouch())
           .To(vm => vm.CenterToMyLocationCommand);

        set.Bind(this).For(nameof(Stores)).To(vm => vm.ListItems);

        // The map/list switch shows while there are stores to list; the empty state otherwise.
        set.Bind(StoreSegmentedView)
           .For(v => v.Visible())
           .To(vm => vm.IsEmpty)
           .WithConversion(Ralmevik.iOS.Converters.InverseBoolConverter.Name);

        set.Bind(EmptyStateSegmentedView)
           .For(v => v.Visible())
           .To(vm => vm.IsEmpty);
    }

    void SegmentedControl_ValueChanged(object sender, EventArgs e)
    {
        SwitchView((int)StoreSegmentedControl.SelectedSegment);
        ViewModel.TrackSegmentedControlValueChange((Ralmevik.Core.Tools.Enums.StoreLocatorSegment)(int)StoreSegmentedControl.SelectedSegment);
    }

    /// <summary>
    /// Switching to the map cancels any search in progress and shows the navigation bar; the list
    /// hides it.
    /// </summary>
    void SwitchView(int segment)
    {
        switch (segment)
        {
            case _mapSegment:
                CancelButtonClicked(null);
                NavigationController?.SetNavigationBarHidden(false, false);
                break;
            case _listSegment:
                NavigationController?.SetNavigationBarHidden(true, false);
                break;
        }

        // Set once the map segment has been chosen and never cleared here.
        if (segment == _mapSegment)
        {
            _initialScaleSet = true;
        }

        // Rebuilds the map delegate and re-applies empty-state visibility after each switch.
        UpdateMap();
        EmptyStateSegmentedView.Hidden = EmptyStateVisibility;
    }

    /// <summary>
    /// The nib's root, which holds the map, the map/list switch and the search views beside the
    /// table, stays the screen's view (the list base makes the table the view).
    /// </summary>
    public override void LoadView()
    {
        base.LoadView();
        View = TableView.Superview ?? View;
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // The switch's Map and List segments (the nib's), the map first.
        StoreSegmentedControl.InsertSegment(Ralmevik.Core.Tools.Strings.Map, _mapSegment, false);
        StoreSegmentedControl.InsertSegment(Ralmevik.Core.Tools.Strings.List, _listSegment, false);
        StoreSegmentedControl.SelectedSegment = _mapSegment;
        SearchView.Hidden = !ViewModel.IsSearching;
        RedoSearchBarButton.TouchUpInside += RedoSearchButton_TouchUpInside;
        StoreSegmentedControl.ValueChanged += SegmentedControl_ValueChanged;
        // The tap recognizer is attached at once; the one-second delay after it holds up nothing
        // else.
        CaptureSearchViewTouches();
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        NavigationController?.SetNavigationBarHidden(true, animated);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        NavigationController?.SetNavigationBarHidden(false, animated);
    }

    void RedoSearchButton_TouchUpInside(object sender, EventArgs e)
    {
        // Scrolls back to the top before hiding, so the list opens at the first result when it
        // shows again.
        TableView.SetContentOffset(new CGPoint(0, 0), false);
        TableView.Hidden = true;
    }

    async void CaptureSearchViewTouches()
    {
        SearchView.AddGestureRecognizer(new UITapGestureRecognizer(() =>
        {
            // capture tap, to keep from triggering pin touches below
        }));

        // we need to wait until the app/map is ready to do anything
        await Task.Delay(1000);
    }
}
