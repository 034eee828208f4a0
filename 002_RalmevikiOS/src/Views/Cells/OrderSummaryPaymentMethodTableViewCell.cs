/*
 * Table cell for one saved card in the order summary, bound through a typed MvvmCross binding set
 * to OrderSummaryPaymentMethodCellViewModel. The card's title, holder, expiry date and image come
 * from the view model. The security-code field and error label are bound to SecurityCode and
 * ErrorText, and the edit and info buttons run its commands. ReleaseDesignerOutlets disposes the
 * outlets, including CVVView, which no binding touches.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Order;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Saved card cell of the order summary: the card, the security code typed for it, its error
    /// and the edit and security-code info buttons.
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
            // Typed expressions such as vm => vm.CardTitle are checked at compile time, unlike the
            // string and nameof bindings in the other cells.
            var set = this.CreateBindingSet<OrderSummaryPaymentMethodTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderSummaryPaymentMethodCellViewModel>();
            // A Bind with no For targets the view's default binding property, such as a label's
            // text or a button's tap.
            set.Bind(CardTitleLabel).To(vm => vm.CardTitle);
            set.Bind(CardHolderLabel).To(vm => vm.HolderName);
            set.Bind(ExpirationDateLabel).To(vm => vm.ExpirationDate);
            // The image view gets an explicit For, so the CardImage value is sent to its ImageUrl
            // property.
            set.Bind(CardImage).For(v => v.ImageUrl).To(vm => vm.CardImage);
            set.Bind(CVVEntry).To(vm => vm.SecurityCode);
            set.Bind(ErrorLabel).To(vm => vm.ErrorText);
            set.Bind(EditButton).To(vm => vm.EditButtonCommand);
            set.Bind(CVVInfoButton).To(vm => vm.CVVInfoButtonCommand);
            // None of the bindings above exists until Apply creates them.
            set.Apply();
        }

        /// <summary>
        /// Disposes and nulls every outlet that is set.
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
