using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Section header row for edit forms.
    /// </summary>
    [Register(nameof(EditFormHeaderTableViewCell))]
    public class EditFormHeaderTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        UILabel HeaderTextLabel { get; set; }

        [Outlet]
        UILabel SubTextLabel { get; set; }

        /// <summary>
        /// Disposes the two labels once each.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (HeaderTextLabel != null)
            {
                HeaderTextLabel.Dispose();
                HeaderTextLabel = null;
            }

            if (SubTextLabel != null)
            {
                SubTextLabel.Dispose();
                SubTextLabel = null;
            }
        }
    }
}
