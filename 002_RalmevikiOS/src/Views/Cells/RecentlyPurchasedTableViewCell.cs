/*
 * A card-style cell that shows recently purchased products for a RecentlyPurchasedCellViewModel.
 * The card title is bound to RecentlyPurchasedTitle, the collection view gets ListItems through a
 * PolymorphicCollectionViewSource, and the page control container is shown or hidden from
 * IsPagingVisible.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.Views.Base;
namespace Ralmevik.iOS.Views.Cells
{
    [Register("RecentlyPurchasedTableViewCell")]
    public class RecentlyPurchasedTableViewCell : BaseCardTableViewCell
    {
        static RecentlyPurchasedTableViewCell()
        {
        }


        protected override void Setup()
        {
            base.Setup();



        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Builds the binding set with the static extension method; it targets this cell's
            // DataContext, typed as RecentlyPurchasedCellViewModel.
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<RecentlyPurchasedTableViewCell, Ralmevik.Core.ViewModels.Cells.RecentlyPurchasedCellViewModel>(this);
            set.Bind(CardTitleLabel).To(vm => vm.RecentlyPurchasedTitle);
            // Each page of two purchased products is a PurchasedProductCollectionViewCell.
            var source = new Ralmevik.iOS.DataSources.PolymorphicCollectionViewSource(ProductsCollectionView);
            // The source is attached to the collection view before ItemsSource is bound, so items
            // pushed in by Apply reach a view that already has its source.
            ProductsCollectionView.Source = source;
            set.Bind(source).For(s => s.ItemsSource).To(vm => vm.ListItems);
            // The value converter registered as "Visibility" turns the bool IsPagingVisible into
            // the container's shown or hidden state.
            set.Bind(PageControlContainer).For("Visibility").To(vm => vm.IsPagingVisible).WithConversion("Visibility");
            // None of the bindings in the set take effect until Apply runs.
            set.Apply();



        }

        [Outlet]
        private UILabel CardTitleLabel { get; set; }

        [Outlet]
        private UIView CardView { get; set; }

        [Outlet]
        private UIPageControl PageControl { get; set; }

        [Outlet]
        private UIView PageControlContainer { get; set; }

        [Outlet]
        private UICollectionView ProductsCollectionView { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
