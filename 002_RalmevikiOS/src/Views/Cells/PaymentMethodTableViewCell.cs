using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using UIKit;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.Tools;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// This cell shows one saved card with its description, image, expiry status, subscription
    /// flag, selection mark and a delete or edit button.
    /// </summary>
    [Register("PaymentMethodTableViewCell")]
    public class PaymentMethodTableViewCell : BaseTableViewCell
    {
        static PaymentMethodTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PaymentMethodTableViewCell, PaymentMethodSelectionViewModel>();
            // The label and the subscription container both follow the same flag, so they show
            // only when a subscription uses this card.
            bindingSet.Bind(ActiveSubscriptionLabel).To(x => x.IsThisPaymentMethodUsingASubscription).WithConversion("NegatedBoolToHidden");
            bindingSet.Bind(CardTypeLabel).To(x => x.CardDescription);
            bindingSet.Bind(CardTypeImage).For(x => x.ImageUrl).To(x => x.CardImageUrl);
            bindingSet.Bind(CardTypeImage).For(x => x.AltText).To(x => x.CardImageAltText);
            bindingSet.Bind(SubscriptionContainerView).To(x => x.IsThisPaymentMethodUsingASubscription).WithConversion("NegatedBoolToHidden");
            bindingSet.Bind(DeleteOrEditButton).To(x => x.EditOrDeletePaymentMethodCommand);
            // The expiry text and colour come from the view model, so expired and valid cards
            // differ only in those values.
            bindingSet.Bind(ExpiredCardLabel).For(x => x.Text).To(x => x.ExpiryStatusDescription);
            bindingSet.Bind(ExpiredCardLabel).For(x => x.TextColor).To(x => x.ExpiryStatusColor);
            // The checkmark image is hidden unless this card is the currently selected payment
            // method.
            bindingSet.Bind(SelectedPaymentImage).To(x => x.IsSelectedPaymentMethod).WithConversion("NegatedBoolToHidden");
            bindingSet.Apply();

            // The button is styled after Apply. Its title is always set to the Delete string,
            // whatever the command ends up doing.
            DeleteOrEditButton.SetTitle(Strings.Delete, UIControlState.Normal);
            DeleteOrEditButton.Layer.BorderWidth = 1;
            DeleteOrEditButton.Layer.BorderColor = UIColor.Black.CGColor;
            // The tag marks this button as the item button, so code reading the tag can tell it
            // apart from a tap on the row itself.
            DeleteOrEditButton.Tag = Indexes.ItemButton;
        }

        [Outlet]
        private UILabel ActiveSubscriptionLabel { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView CardTypeImage { get; set; }

        [Outlet]
        private UILabel CardTypeLabel { get; set; }

        [Outlet]
        private UIButton DeleteOrEditButton { get; set; }

        [Outlet]
        private UILabel ExpiredCardLabel { get; set; }

        [Outlet]
        private UIImageView SelectedPaymentImage { get; set; }

        [Outlet]
        private UIView SpacerView { get; set; }

        [Outlet]
        private UIView SubscriptionContainerView { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (ActiveSubscriptionLabel != null)
            {
                ActiveSubscriptionLabel.Dispose();
                ActiveSubscriptionLabel = null;
            }

            if (CardTypeImage != null)
            {
                CardTypeImage.Dispose();
                CardTypeImage = null;
            }

            if (CardTypeLabel != null)
            {
                CardTypeLabel.Dispose();
                CardTypeLabel = null;
            }

            if (DeleteOrEditButton != null)
            {
                DeleteOrEditButton.Dispose();
                DeleteOrEditButton = null;
            }

            if (ExpiredCardLabel != null)
            {
                ExpiredCardLabel.Dispose();
                ExpiredCardLabel = null;
            }

            if (SelectedPaymentImage != null)
            {
                SelectedPaymentImage.Dispose();
                SelectedPaymentImage = null;
            }

            if (SpacerView != null)
            {
                SpacerView.Dispose();
                SpacerView = null;
            }

            if (SubscriptionContainerView != null)
            {
                SubscriptionContainerView.Dispose();
                SubscriptionContainerView = null;
            }
        }
    }
}
