/*
 * A table cell with a gift-card entry field of the app's FormatTextField type and a rounded apply
 * button, both connected as outlets. The binding hook has an empty body and Setup is not
 * overridden, so the class adds only the outlet cleanup.
 */
using Foundation;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using UIKit;
using Ralmevik.iOS;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Ralmevik.DTO;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ApplyGiftCardTableViewCell")]
    public class ApplyGiftCardTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
        }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton ApplyButton { get; set; }

        [Outlet]
        FormatTextField GiftCardEntry { get; set; }

        /// <summary>
        /// Disposes and nulls the apply button and the entry field, skipping either one if it is
        /// already null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ApplyButton != null)
            {
                ApplyButton.Dispose();
                ApplyButton = null;
            }

            if (GiftCardEntry != null)
            {
                GiftCardEntry.Dispose();
                GiftCardEntry = null;
            }
        }
    }
}
