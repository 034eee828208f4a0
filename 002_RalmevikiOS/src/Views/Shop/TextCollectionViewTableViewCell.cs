using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.Listeners.Shop;
using Ralmevik.iOS.Adapters.Shop;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Shop;

namespace Ralmevik.iOS.Views.Shop
{
    [Register("TextCollectionViewTableViewCell")]
    public class TextCollectionViewTableViewCell : BaseTableViewCell
    {
        static TextCollectionViewTableViewCell()
        {
        }

        protected override void Setup()
        {
            // The source needs the cell's data context to be a TextCollectionTableCellViewModel
            // when Setup runs, and a different type throws an invalid cast.
            CollectionView.Source = new ChildCollectionListener(CollectionView, ((TextCollectionTableCellViewModel)DataContext).CategoryListViewModel);
        }

        protected override void Dispose(bool disposing)
        {
            // The source is released after the base disposal and must still be the
            // ChildCollectionListener set in Setup.
            base.Dispose(disposing);
            ((ChildCollectionListener)CollectionView.Source).Dispose();
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TextCollectionViewTableViewCell, TextCollectionTableCellViewModel>();
            // Only the header is bound; SubCategoryLabel keeps its layout text.
            set.Bind(CategoryLabel).To(x => x.Header);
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
