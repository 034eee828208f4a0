/*
 * Table cell with one button for the Apple Pay option in the order summary. A tap runs the view
 * model's ChangeButtonCommand, and the button's attributed title follows AddApplePayTextLabel, a
 * target named by the string "AttributedTitle". Apart from releasing the outlet, these two
 * bindings are its only logic.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.ApplePay;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Storyboard;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("OrderSummaryApplePayTableViewCell")]
    public class OrderSummaryApplePayTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UIKit.UIButton ChangeButton { get; set; }

        protected override void ApplyBindings()
        {
            ChangeButton.Bind(nameof(ChangeButton.TouchUpInside),
                nameof(Core.ViewModels.Cells.OrderSummaryApplePayCellViewModel.ChangeButtonCommand));

            ChangeButton.Bind("AttributedTitle",
                nameof(Core.ViewModels.Cells.OrderSummaryApplePayCellViewModel.AddApplePayTextLabel));
        }

        private void ReleaseDesignerOutlets()
        {
            if (ChangeButton != null)
            {
                ChangeButton.Dispose();
                ChangeButton = null;
            }
        }
    }
}
