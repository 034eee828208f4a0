/*
 * Declares a cell with a title label, two lazy-loading image views, a cell view and a separator
 * view. Setup and ApplyBindings are overridden with empty bodies that do not call the base
 * versions, so nothing is set up or bound in this class.
 */
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PlainTextWithThumbnailImageTableViewCell")]
	public class PlainTextWithThumbnailImageTableViewCell : View.Base.BaseTableViewCell
	{
        static PlainTextWithThumbnailImageTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIView CellView { get; set; }

        [Outlet]
        CustomControls.MvxLazyImageLoadingView DetailsImage { get; set; }

        [Outlet]
        UIView LineSeparatorView { get; set; }

        [Outlet]
        CustomControls.MvxLazyImageLoadingView ThumbnailImage { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Goes through the five outlets one by one, disposing each one that is still set and then
        /// nulling it, so repeated calls skip outlets already released.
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

            if (ThumbnailImage != null)
            {
                ThumbnailImage.Dispose();
                ThumbnailImage = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
