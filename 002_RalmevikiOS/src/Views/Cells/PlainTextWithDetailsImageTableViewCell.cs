/*
 * Shows a title and an image for a PlainTextWithDetailsImageCellViewModel, with both bindings
 * declared on one MvvmCross binding set. The cell view and line separator outlets are not bound
 * and are only released.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PlainTextWithDetailsImageTableViewCell")]
	public class PlainTextWithDetailsImageTableViewCell : View.Base.BaseTableViewCell
	{
        static PlainTextWithDetailsImageTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<PlainTextWithDetailsImageTableViewCell, Ralmevik.Core.ViewModels.Cells.PlainTextWithDetailsImageCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            // For targets the lazy-loading view's ImageUrl property instead of the control's
            // default binding target, so the view model's DetailsImage value is handed to that
            // property.
            set.Bind(DetailsImage).For(v => v.ImageUrl).To(vm => vm.DetailsImage);
            set.Apply();
        }

        [Outlet]
        UIView CellView { get; set; }

        [Outlet]
        CustomControls.MvxLazyImageLoadingView DetailsImage { get; set; }

        [Outlet]
        UIView LineSeparatorView { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and then nulls it, so a second call finds nothing
        /// left to release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CellView != null)
            {
                CellView.Dispose();
                CellView = null;
            }

            if (DetailsImage != null)
            {
                DetailsImage.Dispose();
                DetailsImage = null;
            }

            if (LineSeparatorView != null)
            {
                LineSeparatorView.Dispose();
                LineSeparatorView = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
