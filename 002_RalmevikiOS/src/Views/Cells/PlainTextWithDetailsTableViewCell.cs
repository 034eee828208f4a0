/*
 * Declares a cell with a primary label, a secondary label and a line separator. Its Setup and
 * ApplyBindings overrides are empty and do not call their base versions, so no view-model values
 * reach these labels from this class.
 */
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PlainTextWithDetailsTableViewCell")]
	public class PlainTextWithDetailsTableViewCell : View.Base.BaseTableViewCell
	{
        static PlainTextWithDetailsTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIView LineSeparator { get; set; }

        [Outlet]
        UILabel PrimaryLabel { get; set; }

        [Outlet]
        UILabel SecodaryLabel { get; set; }

        /// <summary>
        /// Releases each of the three outlets that is non-null, disposing it before clearing the
        /// reference.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (LineSeparator != null)
            {
                LineSeparator.Dispose();
                LineSeparator = null;
            }

            if (PrimaryLabel != null)
            {
                PrimaryLabel.Dispose();
                PrimaryLabel = null;
            }

            if (SecodaryLabel != null)
            {
                SecodaryLabel.Dispose();
                SecodaryLabel = null;
            }
        }
    }
}
