/*
 * A table cell with outlets for a barcode image and a barcode label, registered under its class
 * name. ApplyBindings is empty, so this class binds no data to either outlet.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardBarcodeTableViewCell")]
    public class RewardBarcodeTableViewCell : BaseTableViewCell
    {
        static RewardBarcodeTableViewCell()
        {
        }

        protected override void ApplyBindings() { }

        [Outlet]
        private UIImageView BarcodeImageView { get; set; }

        [Outlet]
        private UILabel BarcodeLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
