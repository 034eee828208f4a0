/*
 * Shows a variation attribute's label above a collection of its options. It uses the first of the
 * two label-and-collection rows in its layout and hides the second. Setup wraps
 * FirstCollectionView in a PolymorphicCollectionViewSource and installs it as that collection's
 * source. ApplyBindings then feeds the source the view model's Options and ItemSelectedCommand, so
 * the source has to exist before the bindings are applied.
 */
using Foundation;
using Ralmevik.Core.Models;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(VariationSelectionTableViewCell))]
    public class VariationSelectionTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Created in Setup so that the binding set in ApplyBindings has a target; it is null until
        /// then.
        /// </summary>
        private Ralmevik.iOS.DataSources.PolymorphicCollectionViewSource _source;

        static VariationSelectionTableViewCell()
        {
        }

        protected override void Setup()
        {
            // One attribute (the size) is offered: its values are the first row's options.
            _source = new Ralmevik.iOS.DataSources.PolymorphicCollectionViewSource(FirstCollectionView);
            FirstCollectionView.Source = _source;
            // The second row is hidden in code, so it stays out of view whatever the layout sets
            // for it.
            SecondVariantView.Hidden = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<VariationSelectionTableViewCell, Ralmevik.Core.ViewModels.Cells.VariationSelectionCellViewModel>();
            set.Bind(FirstVariantLabel).To(vm => vm.Title);
            set.Bind(_source).For(v => v.ItemsSource).To(vm => vm.Options);
            // A tapped option loads its variant.
            set.Bind(_source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            set.Apply();
        }

        [Outlet]
        UICollectionView FirstCollectionView { get; set; }

        [Outlet]
        UICollectionViewFlowLayout FirstFlowLayout { get; set; }

        [Outlet]
        UILabel FirstVariantLabel { get; set; }

        [Outlet]
        UIStackView FirstVariantView { get; set; }

        [Outlet]
        UICollectionView SecondCollectionView { get; set; }

        [Outlet]
        UICollectionViewFlowLayout SecondFlowLayout { get; set; }

        [Outlet]
        UILabel SecondVariantLabel { get; set; }

        [Outlet]
        UIStackView SecondVariantView { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
