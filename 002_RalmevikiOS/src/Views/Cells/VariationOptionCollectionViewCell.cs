/*
 * Shows one option of a product variation in a collection view. ApplyBindings ties the title text,
 * the title's text colour and the Root view's background colour to a VariationOptionCellViewModel.
 * Both colours pass through MvxNativeColorValueConverter, which turns the view model's colour
 * values into native UIColors.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using UIKit;
using Ralmevik.Core.Models;
using Ralmevik.iOS.Helpers;
using static Ralmevik.iOS.Config.AppColors;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(VariationOptionCollectionViewCell))]
    public class VariationOptionCollectionViewCell : BaseCollectionViewCell
    {
        public bool IsSelected
        {
            set
            {
            }
        }


        static VariationOptionCollectionViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<VariationOptionCollectionViewCell, Ralmevik.Core.ViewModels.Cells.VariationOptionCellViewModel>();
            set.Bind(Title).To(vm => vm.Title);
            // The selected option and those that cannot be ordered are told apart by their colours.
            set.Bind(Title).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion<MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter>();
            // Both colours come from the view model, so the cell keeps no selection state of its
            // own. A change to either value repaints the title or the Root view through these
            // bindings.
            set.Bind(Root).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter>();
            set.Apply();
        }

        private void SetBackgroundStyle()
        {
        }

        private void RemoveGradientLayer()
        {
        }

        [Outlet]
        UILabel Price { get; set; }

        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UILabel SalePrice { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
