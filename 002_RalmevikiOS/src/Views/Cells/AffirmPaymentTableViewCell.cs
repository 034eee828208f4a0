/*
 * A table cell for a payment option row, with two labels and an image view named
 * SelectedPaymentImage connected as outlets. Setup is not overridden, so the base class's version
 * is used unchanged, and the binding hook has an empty body.
 */
using Foundation;
using System.Runtime.CompilerServices;
using UIKit;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using CoreGraphics;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AffirmPaymentTableViewCell")]
    public class AffirmPaymentTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
           
        }

        [Outlet]
        UILabel AffirmLabel { get; set; }

        [Outlet]
        UILabel AffirmPropLabel { get; set; }

        [Outlet]
        UIImageView SelectedPaymentImage { get; set; }

        /// <summary>
        /// Disposes and nulls the three outlets, skipping any that are already null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AffirmLabel != null)
            {
                AffirmLabel.Dispose();
                AffirmLabel = null;
            }

            if (AffirmPropLabel != null)
            {
                AffirmPropLabel.Dispose();
                AffirmPropLabel = null;
            }

            if (SelectedPaymentImage != null)
            {
                SelectedPaymentImage.Dispose();
                SelectedPaymentImage = null;
            }
        }
    }
}
