using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.Custom;
using Ralmevik.iOS.Tools.Helpers.DeviceDetection;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.Shop;
using Ralmevik.iOS.Views.Cells.Shop.FilterView;
using Ralmevik.iOS.Views.Cells.Shop.ProductsListView;
using MvvmCross;
using Newtonsoft.Json;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// Registered under this name so the storyboard or nib can create this controller by name and
/// connect its outlets.
/// </summary>
[Foundation.Register("ProductsListViewController")]
public class ProductsListViewController : BaseListViewController<ProductsListViewModel>
{
    private NSIndexPath? _indexPath;
    
    private IDisposable? _token;

    private int lastAddonMargin = 0;

    private bool _loadDone;

    public override UITableView? TableView => ProductsTableView;

    public bool LoadDone { set => _loadDone = value; }

    protected override bool ShowCartIcon => true;

    /// <summary>
    /// Each mapping pairs a cell view model type with the nib of its cell. The product rows
    /// (ProductCellViewModel) get the cell named after them, ProductTableViewCell, through the
    /// table source.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings =>
        [
            // Out: the badge, product-list and tile rows (BadgesCell, ProductListCell, SpacedProductTileCell) exist nowhere.
            new CellMapping<CategoryCollectionCellViewModel>("CategoryCollectionTableViewCell", UINib.FromName("CategoryCollectionTableViewCell", NSBundle.MainBundle)),
            new CellMapping<TotalProductsCellViewModel>("TotalProductsTableViewCell", UINib.FromName("TotalProductsTableViewCell", NSBundle.MainBundle))
        ];

    /// <summary>
    /// Shows the cancel button only once editing starts. ApplyBindings hides it first, so the bar
    /// starts without one.
    /// </summary>
    void SearchBar_OnEditingStarted(object sender, EventArgs e)
    {
        if (sender is UISearchBar searchBar)
        {
            searchBar.SetShowsCancelButton(true, animated: true);
        }
    }
    /// <summary>
    /// Reloads on the main thread because the list change may be raised from a background thread,
    /// and UIKit may only be touched from the main thread.
    /// </summary>
    void OnListItemsChanged(object sender, EventArgs e)
    {
        InvokeOnMainThread(() => { ProductsTableView.ReloadData(); });
    }
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        FilterButton.AccessibilityLabel = "FilterProductButton";
        // Removes any width constraints on the button before adding the new one, so two width
        // rules cannot conflict.
        FilterButton.RemoveConstraints(FilterButton.Constraints.Where(w => w.FirstAttribute == NSLayoutAttribute.Width).ToArray());
        // Regular width gives 320 points. On iOS 26 or later, with no window yet or no side
        // safe-area insets, the width is 330. Otherwise it is half the screen width, for example
        // 195 on a 390-point screen.
        FilterButton.WidthAnchor.ConstraintEqualTo(UITraitCollection.CurrentTraitCollection.HorizontalSizeClass == UIUserInterfaceSizeClass.Regular ? 320 :
            UIDevice.CurrentDevice.CheckSystemVersion(26, 0) && (View.Window == null || !(View.Window?.SafeAreaInsets.Left > 0 || View.Window?.SafeAreaInsets.Right > 0)) ? (nfloat)330.0 : (nfloat)ScreenSize.Width / 2).Active = true;

        SearchBar.AccessibilityLabel = "SearchBar";

        // Out: the carousel CollectionViewSource cannot feed a table; the table source set by
        // ApplyBindings (which base.ViewDidLoad runs) registers each mapping's nib as it first
        // dequeues that cell. Out: the badge, list and tile nibs, which exist nowhere.

        Title = Strings.Shop;

        SearchBar.OnEditingStarted += SearchBar_OnEditingStarted;
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);

        // Skips deselection until ApplyBindings has run, so the first appearance leaves the table
        // untouched.
        if (!_loadDone)
        {
            return;
        }

        // Clears the selection left from the last push, so a row does not stay highlighted after
        // returning to the list.
        if (ProductsTableView.IndexPathsForSelectedRows is { } indexPath)
        {
            foreach (var path in indexPath)
            {
                ProductsTableView.DeselectRow(path, animated);
            }
        }
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        // Keeps only the first selected row. The field is not cleared when nothing is selected, so
        // it can hold an older path.
        if (ProductsTableView.IndexPathsForSelectedRows?.FirstOrDefault() is NSIndexPath indexPath)
        {
            _indexPath = indexPath;
        }
    }

    protected override void ApplyBindings()
    {
        SearchBar.SetShowsCancelButton(false, animated: true);
        var set = this.CreateBindingSet<ProductsListViewController, ProductsListViewModel>();

        // The base binds the table (ProductsTableView) to ListItems through the mappings above.
        base.ApplyBindings();
        set.Bind(ProductsTableView).To(vm => vm.ListItems).WithMappings(ViewModelMappings);

        set.Bind(YourStoreLabel).To(vm => vm.SelectedStoreName);

        set.Bind(SearchBar).For(v => v.Text).To(vm => vm.SearchText).TwoWay();
        // Tapping the bar opens the product search, as on the Shop tab.
        set.Bind(SearchBar).For(nameof(SearchBar.OnEditingStarted)).To(vm => vm.OnEditingStartedCommand);
        set.Bind(FilterButton).To(vm => vm.FilterCommand);
        set.Bind(FilterButton).For("Title").To(vm => vm.FilterTitle);

        // Set here so ViewWillAppear only deselects rows after the bindings exist.
        LoadDone = true;

        // Out: the item-count label binding; the count is the list's own row (TotalProductsCellViewModel).

        // Out: the tooltip counter and its converter exist nowhere, so the count view above the
        // list stays hidden.
        TotalProductsView.Hidden = true;

        set.Apply();
    }

    [Outlet]
    UIButton ChangeButton { get; set; }

    [Outlet]
    UIButton FilterButton { get; set; }

    [Outlet]
    UITableView ProductsTableView { get; set; }

    [Outlet]
    UISearchBar SearchBar { get; set; }

    [Outlet]
    UILabel TotalProductsLabel { get; set; }

    [Outlet]
    UIView TotalProductsView { get; set; }

    [Outlet]
    UILabel YourStoreLabel { get; set; }

    /// <summary>
    /// Disposes each outlet and sets it to null, so a second call does nothing.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (ChangeButton != null)
        {
            ChangeButton.Dispose();
            ChangeButton = null;
        }

        if (FilterButton != null)
        {
            FilterButton.Dispose();
            FilterButton = null;
        }

        if (ProductsTableView != null)
        {
            ProductsTableView.Dispose();
            ProductsTableView = null;
        }

        if (SearchBar != null)
        {
            SearchBar.Dispose();
            SearchBar = null;
        }

        if (TotalProductsLabel != null)
        {
            TotalProductsLabel.Dispose();
            TotalProductsLabel = null;
        }

        if (TotalProductsView != null)
        {
            TotalProductsView.Dispose();
            TotalProductsView = null;
        }

        if (YourStoreLabel != null)
        {
            YourStoreLabel.Dispose();
            YourStoreLabel = null;
        }
    }
}

/// <summary>
/// Shown as a child inside the current navigation stack.
/// </summary>
[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxChildPresentationAttribute]
public class ReviewsListViewController : BaseListViewController<ReviewsListViewModel>
{
    public ReviewsListViewController() { }

    /// <summary>
    /// Only the two review cell types are mapped here; the table source registers their nibs.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings =>
        [
        // Out: the product-list and tile rows (ProductListCell, SpacedProductTileCell) exist nowhere.
        new CellMapping<ReviewCellViewModel>("ReviewTableViewCell", UINib.FromName("ReviewTableViewCell", NSBundle.MainBundle)),
        new CellMapping<ReviewsSummaryHeaderCellViewModel>("ReviewsSummaryHeaderTableViewCell", UINib.FromName("ReviewsSummaryHeaderTableViewCell", NSBundle.MainBundle))
        ];

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // Out: the product-list and tile nibs exist nowhere; the table source registers the review nibs.
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);

        // The title is set on every appearance and cleared on disappearance, so it is not carried
        // over to other screens in the stack.
        Title = Strings.Reviews;
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        Title = null;
    }
}
