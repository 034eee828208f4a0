/*
 * Shows a category title above a collection view of entries, bound to a
 * TextCollectionTableCellViewModel. Setup creates a PolymorphicCollectionViewSource and attaches
 * it to the collection view; ApplyBindings, which BaseTableViewCell calls next, binds the title,
 * the items and the selection command. The cell owns the source and disposes of it in Dispose.
 */
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Shop
{
    [Register("TextCollectionViewTableViewCell")]
    public class TextCollectionViewTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// It is created in Setup and used by ApplyBindings, so it stays null until the nib has
        /// woken.
        /// </summary>
        private PolymorphicCollectionViewSource _source;

        static TextCollectionViewTableViewCell()
        {
        }

        protected override void Setup()
        {
            // The category entries; ApplyBindings feeds them from the cell's
            // TextCollectionTableCellViewModel.
            _source = new PolymorphicCollectionViewSource(CollectionView) { TableView = CollectionView };
            // Attaching the source here, before ApplyBindings runs, means the first Categories
            // value already has a view to fill.
            CollectionView.Source = _source;
        }

        protected override void Dispose(bool disposing)
        {
            // The source is released after the base disposal.
            base.Dispose(disposing);
            // The null-conditional call covers a cell that is disposed before Setup ran, while
            // _source is still null.
            _source?.Dispose();
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TextCollectionViewTableViewCell, TextCollectionTableCellViewModel>();
            // No For is given, so Title goes to the label's default target, Text.
            set.Bind(CategoryLabel).To(x => x.Title);
            set.Bind(_source).For(v => v.ItemsSource).To(x => x.Categories);
            // Selecting an entry passes that item from Categories to ItemSelectedCommand.
            set.Bind(_source).For(v => v.SelectionChangedCommand).To(x => x.ItemSelectedCommand);
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UILabel CategoryLabel { get; set; }
        [Outlet]
        UICollectionView CollectionView { get; set; }
        [Outlet]
        UICollectionViewFlowLayout FlowLayout { get; set; }
        [Outlet]
        UIStackView StackContainer { get; set; }
        [Outlet]
        UILabel SubCategoryLabel { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
