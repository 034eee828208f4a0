using Foundation;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Saved card cell. Setup and ApplyBindings are empty, so none of the card, CVV or error
    /// outlets are filled or updated by this class.
    /// </summary>
    [Foundation.Register("OrderSummaryPaymentMethodTableViewCell")]
    public class OrderSummaryPaymentMethodTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UILabel CardHolderLabel { get; set; }

        [Outlet]
        MvxLazyImageLoadingView CardImage { get; set; }

        [Outlet]
        UILabel CardTitleLabel { get; set; }

        [Outlet]
        FormatTextField CVVEntry { get; set; }

        [Outlet]
        UIButton CVVInfoButton { get; set; }

        [Outlet]
        UIView CVVView { get; set; }

        [Outlet]
        UIButton EditButton { get; set; }

        [Outlet]
        UILabel ErrorLabel { get; set; }

        [Outlet]
        UILabel ExpirationDateLabel { get; set; }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        /// <summary>
        /// The null checks make it harmless to call this when outlets were never connected.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (CardHolderLabel != null)
            {
                CardHolderLabel.Dispose();
                CardHolderLabel = null;
            }

            if (CardImage != null)
            {
                CardImage.Dispose();
                CardImage = null;
            }

            if (CardTitleLabel != null)
            {
                CardTitleLabel.Dispose();
                CardTitleLabel = null;
            }

            if (CVVEntry != null)
            {
                CVVEntry.Dispose();
                CVVEntry = null;
            }

            if (CVVInfoButton != null)
            {
                CVVInfoButton.Dispose();
                CVVInfoButton = null;
            }

            if (CVVView != null)
            {
                CVVView.Dispose();
                CVVView = null;
            }

            if (EditButton != null)
            {
                EditButton.Dispose();
                EditButton = null;
            }

            if (ErrorLabel != null)
            {
                ErrorLabel.Dispose();
                ErrorLabel = null;
            }

            if (ExpirationDateLabel != null)
            {
                ExpirationDateLabel.Dispose();
                ExpirationDateLabel = null;
            }
        }
    }
}
