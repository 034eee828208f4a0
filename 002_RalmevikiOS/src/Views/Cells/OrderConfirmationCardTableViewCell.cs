/*
 * Table view cell for the order confirmation card, with five label outlets for a name, an email,
 * an order number, a date and a notice line. ApplyBindings is empty, so this class gives none of
 * the labels a value, and they show only what the layout or other code puts in them.
 * ReleaseDesignerOutlets disposes each connected label and then sets its property to null.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Views;
using UIKit;
using Ralmevik.Core.iOS.Binding.Target;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Control.View;
using Ralmevik.Core.Control.Temp;
using Ralmevik.ViewModel.Cell;
using Ralmevik.Core.Util;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderConfirmationCardTableViewCell")]
    public class OrderConfirmationCardTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public OrderConfirmationCardTableViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Empty override: no view model property reaches any of the five labels through this cell.
        /// </summary>
        protected override void ApplyBindings()
        {

        }

        [Outlet]
        UILabel OrderConfirmationNameLabel { get; set; }

        [Outlet]
        UILabel OrderConfirmationEmailLabel { get; set; }

        [Outlet]
        UILabel OrderNumberLabel { get; set; }

        [Outlet]
        UILabel OrderDateLabel { get; set; }

        [Outlet]
        UILabel WillNotifyLabel { get; set; }

        /// <summary>
        /// Handles each label the same way: it is skipped if it is null, otherwise it is disposed
        /// and cleared, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (OrderConfirmationNameLabel != null)
            {
                OrderConfirmationNameLabel.Dispose();
                OrderConfirmationNameLabel = null;
            }

            if (OrderConfirmationEmailLabel != null)
            {
                OrderConfirmationEmailLabel.Dispose();
                OrderConfirmationEmailLabel = null;
            }

            if (OrderNumberLabel != null)
            {
                OrderNumberLabel.Dispose();
                OrderNumberLabel = null;
            }

            if (OrderDateLabel != null)
            {
                OrderDateLabel.Dispose();
                OrderDateLabel = null;
            }

            if (WillNotifyLabel != null)
            {
                WillNotifyLabel.Dispose();
                WillNotifyLabel = null;
            }
        }
    }
}
