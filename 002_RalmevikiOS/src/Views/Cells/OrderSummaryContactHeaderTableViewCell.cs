/*
 * Header cell for the order summary's contact section. Its title and description labels show the
 * Title and Text properties of OrderSummaryContactHeaderCellViewModel. The Root outlet is not
 * bound; ReleaseDesignerOutlets disposes it along with the labels.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("OrderSummaryContactHeaderTableViewCell")]
    public class OrderSummaryContactHeaderTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UILabel DescriptionLabel { get; set; }

        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        protected override void ApplyBindings()
        {
            TitleLabel.Bind(nameof(TitleLabel.Text), nameof(OrderSummaryContactHeaderCellViewModel.Title));
            DescriptionLabel.Bind(nameof(DescriptionLabel.Text), nameof(OrderSummaryContactHeaderCellViewModel.Text));
        }

        /// <summary>
        /// Each outlet is disposed and set to null; the null checks skip outlets that were never
        /// connected.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (Root != null)
            {
                Root.Dispose();
                Root = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
