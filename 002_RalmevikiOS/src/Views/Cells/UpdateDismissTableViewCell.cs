/*
 * Declares a registered table cell whose outlets hold two rounded-corner buttons, one for update
 * and one for dismiss, and the leading and trailing layout constraints. Setup and ApplyBindings
 * have empty bodies, so this class binds no view model values or commands to these views.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(UpdateDismissTableViewCell))]
    public class UpdateDismissTableViewCell : BaseTableViewCell
    {
        static UpdateDismissTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        public int NeedMargin
        {
            set
            {
            }
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        NSLayoutConstraint LeadingConstraints { get; set; }

        [Outlet]
        NSLayoutConstraint TrailingConstraints { get; set; }

        [Outlet]
        RoundedCornerButton UpdateButton { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
