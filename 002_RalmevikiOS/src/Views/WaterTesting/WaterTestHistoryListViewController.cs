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

namespace Ralmevik.iOS.Views.WaterTesting;

/// <summary>
/// Shown modally inside its own navigation controller, which supplies the bar that holds the close
/// and cart buttons.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(WaterTestHistoryListViewController))]
public class WaterTestHistoryListViewController : BaseViewController<WaterTestHistoryListViewModel>
{
    private MvxUIRefreshControl _refreshControl;
    [Outlet]
    UICollectionView CollectionView { get; set; }

    [Outlet]
    UICollectionViewFlowLayout FlowLayout { get; set; }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        _viewModel.Title = "History";

        // The history list is cleared each time the view loads, so no stale items show before the
        // refresh command repopulates it.
        _viewModel.HistoryItems.Clear();

        _refreshControl = new MvxUIRefreshControl();

        CollectionView.RegisterNibForCell(WaterTestHistoryCollectionViewCell.Nib, WaterTestHistoryCollectionViewCell.Key);
        CollectionView.RegisterNibForCell(WaterTestHistoryNoDataCollectionViewCell.Nib, WaterTestHistoryNoDataCollectionViewCell.Key);

        CollectionView.RegisterNibForSupplementaryView(WaterTestHistoryHeader.Nib, UICollectionElementKindSection.Header, WaterTestHistoryHeader.Key);
        // Two different nibs are registered for the same header kind; which one a section uses
        // depends on the reuse key the cell factory asks for.
        CollectionView.RegisterNibForSupplementaryView(RalmeVikwimClubCollectionViewCell.Nib, UICollectionElementKindSection.Header, RalmeVikwimClubCollectionViewCell.Key);
        CollectionView.SetCollectionViewLayout(FlowLayout, false);

        CollectionView.RefreshControl = _refreshControl;

        SetupDefaultCloseBarButton();

        // When embedded in the app's navigation wrapper, the cart button has to go on the
        // wrapper's item, or it will not appear in the visible bar.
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
        // Bindings need a view model; without one the method returns and the screen stays unbound.
        if (_viewModel is null) return;

        var bindingSet = CreateBindingSet();

        // The spinner follows IsBusy one way, so it stops only when the view model clears IsBusy,
        // not when the user lets go.
        bindingSet.Bind(_refreshControl).For(v => v.IsRefreshing).To(vm => vm.IsBusy).OneWay();
        bindingSet.Bind(_refreshControl).For(v => v.RefreshCommand).To(vm => vm.RefreshCommand).OneWay();

        // The collection controller reads the same HistoryItems instance that ViewDidLoad cleared,
        // so it has to be created after that clear.
        WaterTestHistoryCollectionViewController viewController = new WaterTestHistoryCollectionViewController(CollectionView, nameof(WaterTestHistoryCollectionViewCell))
        {
            ItemsSource = _viewModel.HistoryItems,
            CreateCollectionCell = _viewModel.CreateCollectionCell
        };

        bindingSet.Bind(viewController).To(vm => vm).OneWay();
        bindingSet.Apply();
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
