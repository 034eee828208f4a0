/*
 * Table cell with a single button for the Affirm payment option in the order summary. A tap runs
 * ChangeButtonCommand, and the button's attributed title follows the view model's
 * AddAffrimTextLabel. The target "AttributedTitle" is named by a string, so it depends on a
 * binding registered under that name.
 */
using Foundation;
using Ralmevik.Core.Entities;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("OrderSummaryAffirmPayTableViewCell")]
    public class OrderSummaryAffirmPayTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UIButton ChangeButton { get; set; }

        protected override void ApplyBindings()
        {
            ChangeButton.Bind(nameof(ChangeButton.TouchUpInside),
                nameof(Core.ViewModels.Cells.OrderSummaryAffirmPayCellViewModel.ChangeButtonCommand));
            ChangeButton.Bind("AttributedTitle",
                nameof(Core.ViewModels.Cells.OrderSummaryAffirmPayCellViewModel.AddAffrimTextLabel));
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
