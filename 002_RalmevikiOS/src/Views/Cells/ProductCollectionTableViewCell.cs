/*
 * Hosts a collection of products inside one table row. The row contains a
 * DynamicHeightCategoriesCollectionView whose items are ProductCollectionViewCell instances, fed
 * from ProductCollectionCellViewModel.Products. Setup registers the item nib. ApplyBindings
 * attaches an MvxCollectionViewSource and binds its items and selection command. The
 * IsHorizontalScroll setter switches the layout between horizontal and vertical scrolling.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Source;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using UIKit;
using ProductCollectionTableViewCellModel = Ralmevik.Core.ViewModels.Cells.ProductCollectionCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Default cell for showing products
    /// </summary>
    [Register("ProductCollectionTableViewCell")]
    public partial class ProductCollectionTableViewCell : BaseTableViewCell
    {
        public static readonly NSString Key = new NSString("ProductCollectionTableViewCell");
        public static readonly UINib Nib;

        static ProductCollectionTableViewCell()
        {
            Nib = UINib.FromName("ProductCollectionTableViewCell", NSBundle.MainBundle);
        }

        protected override void Setup()
        {
            base.Setup();
            CollectionView.Layer.DisableFocusEffect();
            // The item nib must be registered under the same Key that the source created in
            // ApplyBindings dequeues with.
            CollectionView.RegisterNibForCell(ProductCollectionViewCell.Nib, ProductCollectionViewCell.Key);
        }

        protected override void Dispose(bool disposing)
        {
            // The collection view is released before the base class disposes the cell; the
            // null-conditional call skips it if it is already cleared.
            CollectionView?.Dispose();
            CollectionView = null;
            base.Dispose(disposing);
        }

        #region Properties

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductCollectionTableViewCell, ProductCollectionTableViewCellModel>();

            // CollectionView.ItemsSource gets the current Products at once; the source's own
            // ItemsSource is bound separately below and follows later changes.
            CollectionView.ItemsSource = this.ViewModel.Products;

            var source = new MvxCollectionViewSource(CollectionView, ProductCollectionViewCell.Key);
            CollectionView.Source = source;

            set.Bind(source).For(s => s.ItemsSource).To(vm => vm.Products);
            // Selecting an item runs ProductSelectedCommand.
            set.Bind(source).For(s => s.SelectionChangedCommand).To(vm => vm.ProductSelectedCommand);

            set.Apply();
            // Runs after Apply, once the bound items are in place.
            RefreshCellLayout();
        }

        public bool IsHorizontalScroll
        {
            set
            {
                // Featured rows are tighter. IsFeatured true gives 8 line spacing and a 12 side
                // inset; otherwise both are 16. A null ViewModel counts as not featured.
                nfloat spaceHeight = ViewModel?.IsFeatured == true ? 8 : 16;
                nfloat inset = ViewModel?.IsFeatured == true ? 12 : 16;

                // Nothing changes unless the layout is a RalmevikUICollectionViewFlowLayout.
                if (CollectionView.CollectionViewLayout is RalmevikUICollectionViewFlowLayout layout)
                {
                    layout.SectionInset = new UIEdgeInsets(8, inset, 8, inset);
                    layout.UpdateScrollDirection(value ? UICollectionViewScrollDirection.Horizontal : UICollectionViewScrollDirection.Vertical);
                    layout.MinimumLineSpacing = spaceHeight;
                    if (value)
                    {
                        layout.UpdateToProportionalItemSize(142, 263);
                    }
                    else
                    {
                        // Vertical case: the layout is invalidated inside a batch update, then the
                        // data is reloaded and layout forced at once, so items are recomputed for
                        // the new direction.
                        CollectionView.PerformBatchUpdates(() =>
                        {
                            layout.InvalidateLayout(); 
                        }, (complete) => {
                            
                        });
                        this.CollectionView.ReloadData();
                        this.LayoutIfNeeded();
                    }
                    this.SetNeedsLayout();
                    // With the row itself not an accessibility element, accessibility goes to the
                    // items inside it.
                    this.IsAccessibilityElement = false;
                }
            }
        }

        #endregion

        [Outlet]
        public DynamicHeightCategoriesCollectionView CollectionView { get; set; }

        /// <summary>
        /// Disposes the collection view outlet if it is set and clears it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CollectionView != null)
            {
                CollectionView.Dispose();
                CollectionView = null;
            }
        }
    }
}
