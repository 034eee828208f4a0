/*
 * A table cell with email and phone views plus question and title labels connected as outlets. It
 * names its base class by full namespace, leaves the setup and binding hooks empty, and releases
 * the four outlets in its cleanup.
 */
using Foundation;
using UIKit;
namespace Ralmevik.iOS.Views.Cells
{
    [Register("BrandPillarsTableViewCell")]
    public class BrandPillarsTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIView EmailView { get; set; }

        [Outlet]
        UIView PhoneView { get; set; }

        [Outlet]
        UILabel QuestionLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Each outlet is disposed only if it is set and is then nulled, so a repeated call finds
        /// nothing left to dispose.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (EmailView != null)
            {
                EmailView.Dispose();
                EmailView = null;
            }

            if (PhoneView != null)
            {
                PhoneView.Dispose();
                PhoneView = null;
            }

            if (QuestionLabel != null)
            {
                QuestionLabel.Dispose();
                QuestionLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
