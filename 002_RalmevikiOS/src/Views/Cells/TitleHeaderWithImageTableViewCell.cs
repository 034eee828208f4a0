/*
 * Binds a tap anywhere on this header cell to ReturnToCartCommand on its
 * TitleHeaderWithImageCellViewModel.
 */
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("TitleHeaderWithImageTableViewCell")]
    public class TitleHeaderWithImageTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TitleHeaderWithImageTableViewCell, Core.ViewModels.Cells.TitleHeaderWithImageCellViewModel>();
            // The tap is bound on the cell itself, not on ReturnToCartButton, so the row as a
            // whole acts as the return-to-cart control.
            set.Bind(this).For(v => v.BindTap()).To(vm => vm.ReturnToCartCommand);
            set.Apply();
        }

        [Foundation.Outlet]
        UIKit.UIButton ReturnToCartButton { get; set; }

        /// <summary>
        /// Disposes and clears the designer outlet; the null check lets a second call pass without
        /// effect.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ReturnToCartButton != null)
            {
                ReturnToCartButton.Dispose();
                ReturnToCartButton = null;
            }
        }
    }
}
