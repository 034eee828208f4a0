using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CustomHorizontalSeparatorTableViewCell
    {
        [Outlet]
        UIKit.UIView Background { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint HeightConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint MarginLeading { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint MarginTrailling { get; set; }

        [Outlet]
        UIKit.UIView RootView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (Background != null) {
                Background.Dispose();
                Background = null;
            }

            if (HeightConstraint != null) {
                HeightConstraint.Dispose();
                HeightConstraint = null;
            }

            if (MarginLeading != null) {
                MarginLeading.Dispose();
                MarginLeading = null;
            }

            if (MarginTrailling != null) {
                MarginTrailling.Dispose();
                MarginTrailling = null;
            }

            if (RootView != null) {
                RootView.Dispose();
                RootView = null;
            }
        }
    }
}
