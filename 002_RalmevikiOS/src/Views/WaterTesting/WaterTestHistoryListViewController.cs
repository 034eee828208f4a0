/*
 * Shows the water test history as a collection view, modal inside a navigation controller, with
 * pull-to-refresh, a close button and the cart button. ViewDidLoad sets the title, drops any list
 * items already in the view model, installs the flow layout and the refresh control, and places
 * the cart button. ApplyBindings ties the refresh control to IsBusy and ReloadCommand. It also
 * builds a PolymorphicCollectionViewSource that maps test cards and the empty state to their cells
 * and takes its items and selection command from the view model.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.ViewModels;
using UIKit;

using static CoreFoundation.DispatchSource;
using Layout = UIKit.UICollectionViewLayout;
using Ralmevik.iOS.Tools.Interfaces;
using Foundation;
using Ralmevik.iOS.Tools.Enums;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.WaterTesting;

[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(WaterTestHistoryListViewController))]
public partial class WaterTestHistoryListViewController : BaseViewController<WaterTestHistoryListViewModel>
{
    /// <summary>
    /// Created in ViewDidLoad and bound in ApplyBindings, so ApplyBindings needs ViewDidLoad to
    /// have run first.
    /// </summary>
    private MvxUIRefreshControl _refreshControl;
    [Outlet]
    UICollectionView CollectionView { get; set; }

    [Outlet]
    UICollectionViewFlowLayout FlowLayout { get; set; }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        _viewModel.ViewTitle = "History";

        // Items left in the view model's list are dropped each time the view loads; ?. skips this
        // when ListItems is null.
        _viewModel.ListItems?.Clear();

        _refreshControl = new MvxUIRefreshControl();

        // The cells are registered by the source from its mappings; the month picker is a row of
        // the list (WaterTestHistoryDateDropdownCellViewModel), not a section header.
        CollectionView.SetCollectionViewLayout(FlowLayout, false);

        // Attaches pull-to-refresh to the collection view; its spinner and command are set by the
        // bindings.
        CollectionView.RefreshControl = _refreshControl;

        SetupDefaultCloseBarButton();

        // Inside a BaseMvxNavigationViewController the cart button goes on that controller's
        // navigation item; otherwise it goes on this controller's own item.
        if (Parent is BaseMvxNavigationViewController navigation)
        {
            navigation.NavigationItem.RightBarButtonItem = _cartButton;
        }
        else
        {
            NavigationItem.RightBarButtonItem = _cartButton;
        }
    }

    protected override void ApplyBindings()
    {
        // Without a view model, neither the base bindings nor the source below are set up.
        if (_viewModel is null) return;

        base.ApplyBindings();

        var bindingSet = CreateBindingSet();

        // IsBusy drives the spinner one way, and pulling down runs ReloadCommand.
        bindingSet.Bind(_refreshControl).For(v => v.IsRefreshing).To(vm => vm.IsBusy).OneWay();
        bindingSet.Bind(_refreshControl).For(v => v.RefreshCommand).To(vm => vm.ReloadCommand).OneWay();

        // A test's card shows in the history list cell and the empty state in the empty-state
        // cell; the month picker row finds its cell by name.
        PolymorphicCollectionViewSource viewController = new PolymorphicCollectionViewSource(CollectionView)
        {
            Mappings = new ICellMapping[]
            {
                new CellMapping<WaterTestCardCellViewModel, WaterTestHistoryListCollectionViewCell>(),
                new CellMapping<WaterTestHistoryEmptyStateViewModel, EmptyStateCollectionViewCell>(),
            }
        };
        // A new source is created and assigned each time ApplyBindings runs.
        CollectionView.Source = viewController;

        // The source's items follow ListItems one way, and selecting an item runs
        // ItemSelectedCommand.
        bindingSet.Bind(viewController).For(v => v.ItemsSource).To(vm => vm.ListItems).OneWay();
        bindingSet.Bind(viewController).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand).OneWay();
        bindingSet.Apply();
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
