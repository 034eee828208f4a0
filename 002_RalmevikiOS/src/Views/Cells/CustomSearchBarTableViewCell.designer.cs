using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CustomSearchBarTableViewCell
    {
        [Outlet]
        UIKit.UIImageView BackArrow { get; set; }

        [Outlet]
        UIKit.UIImageView CartIcon { get; set; }

        [Outlet]
        UIKit.UIView ParentView { get; set; }

        [Outlet]
        UIKit.UIView Search { get; set; }

        [Outlet]
        UIKit.UIView StackView { get; set; }

        [Outlet]
        UIKit.UIImageView SearchGrayIcon { get; set; }

        [Outlet]
        UIKit.UIImageView MicSearchIcon { get; set; }

        [Outlet]
        UIKit.UILabel SearchLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (BackArrow != null) {
                BackArrow.Dispose();
                BackArrow = null;
            }

            if (CartIcon != null) {
                CartIcon.Dispose();
                CartIcon = null;
            }

            if (ParentView != null) {
                ParentView.Dispose();
                ParentView = null;
            }

            if (Search != null) {
                Search.Dispose();
                Search = null;
            }

            if (StackView != null) {
                StackView.Dispose();
                StackView = null;
            }

            if (SearchGrayIcon != null) {
                SearchGrayIcon.Dispose();
                SearchGrayIcon = null;
            }

            if (MicSearchIcon != null) {
                MicSearchIcon.Dispose();
                MicSearchIcon = null;
            }

            if (SearchLabel != null) {
                SearchLabel.Dispose();
                SearchLabel = null;
            }
        }
    }
}
