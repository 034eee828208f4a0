/*
 * Shows a product list with a category header, a product-count bar, a search bar, and filter and
 * order-mode buttons, all bound to the view model. ViewDidLoad asks by reflection whether the
 * category command can run for "Recent" and sizes the store label, filter button and search bar to
 * match. While the screen is visible it listens to the list's collection changes and rewrites the
 * count label with a singular or plural word. A search-bar editing handler is attached about half
 * a second after load, on the main thread.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Humanizer;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using System.Threading.Tasks;
using UIKit;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.iOS.Views.Shop;

[Register("ProductListWithContentViewController")]
public class ProductListWithContentViewController : BaseListViewController<ProductListWithContentViewModel>
{
    private NSIndexPath _indexPath;
    private IDisposable _token;
    private int lastAddonMargin;
    /// <summary>
    /// Written by the LoaderStatus binding through the write-only LoadDone property.
    /// </summary>
    private bool _loadDone;

    [Outlet]
    private UIButton ChangeButton { get; set; }

    [Outlet]
    private UIButton FilterButton { get; set; }

    [Outlet]
    private UITableView ProductsTableView { get; set; }

    [Outlet]
    private UISearchBar SearchBar { get; set; }

    [Outlet]
    private UILabel TotalProductsLabel { get; set; }

    [Outlet]
    private UIView TotalProductsView { get; set; }

    [Outlet]
    private UILabel YourStoreLabel { get; set; }

    public override UITableView TableView => ProductsTableView;

    /// <summary>
    /// Write-only so the binding can push LoaderStatus in.
    /// </summary>
    public bool LoadDone { set => _loadDone = value; }

    /// <summary>
    /// The four fixed mappings come first and the theme's mappings are appended after them.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        get
        {
            var mappings = new List<CellMapping>
            {
                new CellMapping(nameof(ProductListWithContentViewModel.ProductListWithContent), nameof(ProductTableViewCell)),
                new CellMapping(nameof(ProductListWithContentViewModel.ProductFilters), nameof(TotalProductsTableViewCell)),
                new CellMapping(nameof(ProductListWithContentViewModel.Header), nameof(CategoryCollectionTableViewCell)),
                new CellMapping(nameof(ProductListWithContentViewModel.FooterText), nameof(MessageTableViewCell)),
            };

            mappings.AddRange(Theme.ProductListWithContentViewCellMappingValue);

            return mappings;
        }
    }

    protected override bool ShowCartIcon => true;

    public override void ViewDidLoad()
    {
        // OnCategorySelected wraps its command in a property named Command; reflection reads that
        // property and calls CanExecute with "Recent", so renaming either member fails at run time
        // rather than at build time.
        var command = ViewModel.OnCategorySelected;
        var mvxcommand = command.GetType().GetProperty("Command").GetValue(command);
        var can = (bool)mvxcommand.GetType().GetMethod("CanExecute").Invoke(mvxcommand, new object[] { "Recent" });
        if (!can)
        {
            // When the command cannot run, the store label shrinks to 1 point, the filter button's
            // maximum width to 32 and the search bar's right constraint becomes 25; otherwise they
            // are 24 and 100. The label height changes only when that constraint exists.
            if (YourStoreLabel.HeightConstraint() is { } storeLabelHeight) storeLabelHeight.Constant = 1;
            FilterButton.MaxWidthConstraint().Constant = 32;
            SearchBar.RightConstraint().Constant = 25;
        }
        else
        {
            if (YourStoreLabel.HeightConstraint() is { } storeLabelHeight) storeLabelHeight.Constant = 24;
            FilterButton.MaxWidthConstraint().Constant = 100;
        }
           

        // Attaches the editing handler after about 500 ms, marshalled to the main thread.
        Task.Delay(500).ContinueWith(o => { 
            InvokeOnMainThread(() => { 

                SearchBar.OnEditingStarted += SearchBar_OnEditingStarted;
                    
            }); 
        });

        // The base runs after the constraints are set.
        base.ViewDidLoad();
    }

    public override void ViewWillAppear(bool animated)
    {
        RespectsTaskBarSafeArea = false;
        UseTranslucentNavigationBar = false;
        NavigationBarAlphaValue = 0.0f;
        base.ViewWillAppear(animated);
       
        // Added here and removed in ViewWillDisappear, so each appearance holds one subscription.
        ViewModel.ListItems.CollectionChanged += OnListItemsChanged;
        // Both buttons are re-enabled each time the screen appears or disappears.
        FilterButton.Enabled = true;
        ChangeButton.Enabled = true;
    }

    public override void ViewWillDisappear(bool animated)
    {
        ViewModel.ListItems.CollectionChanged -= OnListItemsChanged;
        FilterButton.Enabled = true;
        ChangeButton.Enabled = true;
        base.ViewWillDisappear(animated);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ProductListWithContentViewController, ProductListWithContentViewModel>();

        set.Bind(ProductsTableView).To(vm => vm.ListItems);
        set.Bind(this).For(nameof(LoadDone)).To(vm => vm.LoaderStatus);
        set.Bind(TotalProductsView).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(new MvxNativeColorValueConverter());
        set.Bind(ChangeButton).For("ImageAngle").To(vm => vm.ImageAngle);
        set.Bind(TotalProductsView).For(v => v.ClipsToBounds).To(vm => vm.ClipsToBounds);
        // The bar's alpha follows order mode through a converter.
        set.Bind(TotalProductsView).For(v => v.Alpha).To(vm => vm.IsOrderMode).WithConversion(new OrderModeToBarAlphaConvertor());
        set.Bind(TotalProductsLabel).For(v => v.Text).To(vm => vm.ProductCount);

        // Seeds the bar with the saved search text before binding its field to the filter view
        // model's SearchText.
        SearchBar.Text = SettingsStateManager.SearchText;
        set.Bind(SearchBar.SearchTextField).For("Text").To(vm => vm.FilterViewModel.SearchText);
        set.Bind(SearchBar.SearchTextField).For(v => v.BindTouchUpInside()).To(vm => vm.SearchButtonCommand);
        // Starting to edit the bar also runs SearchButtonCommand.
        set.Bind(SearchBar).For(v => v.BindEditingStarted()).To(vm => vm.SearchButtonCommand);

        set.Bind(FilterButton).For(v => v.BindTap()).To(vm => vm.FilterCategory);
        set.Bind(ChangeButton).For(v => v.BindTap()).To(vm => vm.ChangeOrderMode);

        // The filter button and the store label leave the layout in order mode.
        set.Bind(FilterButton).For(v => v.BindGone()).To(vm => vm.IsOrderMode);

        // IsOrderMode is bound here without a conversion; the converter object is given as the
        // binding's fallback value.
        set.Bind(ChangeButton).For(v => v.BindGone()).To(vm => vm.IsOrderMode).WithFallback(new InvertValeConvertor());

        set.Bind(YourStoreLabel).For(v => v.BindGone()).To(vm => vm.IsOrderMode);
        set.Bind(YourStoreLabel).For(v => v.BackgroundColor).To(vm => vm.YourStoreLabelBackgroundColor);

        set.Apply();
    }

    /// <summary>
    /// Only a search-bar sender that already holds text gives up focus, closing the keyboard; any
    /// other sender is ignored.
    /// </summary>
    private void SearchBar_OnEditingStarted(object? sender, EventArgs e)
    {
        if (sender is UISearchBar searchBar)
        {
            if (searchBar.SearchTextField.HasText)
            {
                searchBar.ResignFirstResponder();
            }
        }
    }

    /// <summary>
    /// The sender serves only as a type check; the count comes from ViewModel.ProductCount. When
    /// IsOne is true the label reads the count with Theme.ProductSingle, otherwise with
    /// Theme.ProductMultiple, e.g. 12 followed by the plural word.
    /// </summary>
    private void OnListItemsChanged(object? sender, EventArgs e)
    {
        if (sender is ExtendedObservableCollection<IListItemViewModel> collection)
        {
            var itemCount = ViewModel.ProductCount;
            TotalProductsLabel.Text = $"{itemCount} {(itemCount.IsOne() ? Theme.ProductSingle : Theme.ProductMultiple)}";
           
        }
    }

    /// <summary>
    /// Disposes each outlet and sets it to null, passing over outlets that are already null.
    /// </summary>
    private void ReleaseDesignerOutlets()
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
