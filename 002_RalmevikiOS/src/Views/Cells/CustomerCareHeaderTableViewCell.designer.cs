using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CustomerCareHeaderTableViewCell
    {
        [Outlet]
        UIKit.UILabel HeaderLabel { get; set; }

        [Outlet]
        UIKit.UILabel HelpMessageLabel { get; set; }

        [Outlet]
        UIKit.UILabel StatusLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (HeaderLabel != null) {
                HeaderLabel.Dispose();
                HeaderLabel = null;
            }

            if (HelpMessageLabel != null) {
                HelpMessageLabel.Dispose();
                HelpMessageLabel = null;
            }

            if (StatusLabel != null) {
                StatusLabel.Dispose();
                StatusLabel = null;
            }
        }
    }
}
