/*
 * Shows one saved payment card in a list. ApplyBindings ties the card type title, its colour and
 * image, the expiry text, a selected marker and a delete button to a PaymentMethodCellViewModel,
 * then styles the button in code. Colour and image values pass through converters before they
 * reach the UIKit properties. Two visibility flags go through InvertedBoolConverter on their way
 * to Hidden, because Hidden has the opposite sense of a visibility flag. Outlets are created by
 * the designer layout and released in ReleaseDesignerOutlets.
 */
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
    [Register("PaymentMethodTableViewCell")]
    public class PaymentMethodTableViewCell : BaseTableViewCell
    {
        static PaymentMethodTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PaymentMethodTableViewCell, Ralmevik.Core.ViewModels.Cells.PaymentMethodCellViewModel>();
            // Core keeps no subscription flag on a saved card, so the subscription label and
            // container stay hidden.
            ActiveSubscriptionLabel.Hidden = SubscriptionContainerView.Hidden = true;
            bindingSet.Bind(CardTypeLabel).To(x => x.CardTypeTitle);
            // The view model supplies a platform-neutral colour, which
            // MvxNativeColorValueConverter turns into a UIColor for TextColor.
            bindingSet.Bind(CardTypeLabel).For(x => x.TextColor).To(x => x.CardTypeTitleColor).WithConversion(new MvxNativeColorValueConverter());
            // The card image value passes through StringToUIImageValueConverter.Instance before it
            // is assigned to Image.
            bindingSet.Bind(CardTypeImage).For(x => x.Image).To(x => x.CardTypeImage).WithConversion(StringToUIImageValueConverter.Instance);
            bindingSet.Bind(DeleteOrEditButton).To(x => x.DeleteButtonCommand);
            // Hidden means the opposite of a visibility flag, so IsDeleteButtonVisible reaches it
            // only through InvertedBoolConverter.
            bindingSet.Bind(DeleteOrEditButton).For(x => x.Hidden).To(x => x.IsDeleteButtonVisible).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            // The expiry text comes from the view model, so expired and valid cards differ only
            // in that value.
            bindingSet.Bind(ExpiredCardLabel).For(x => x.Text).To(x => x.ExpiredDate);
            // The selected marker uses the same pattern as the delete button: the flag is
            // converted for Hidden, and the image goes through the string-to-image converter.
            bindingSet.Bind(SelectedPaymentImage).For(x => x.Hidden).To(x => x.IsSelectedPaymentMethodVisible).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            bindingSet.Bind(SelectedPaymentImage).For(x => x.Image).To(x => x.SelectedPaymentMethodImage).WithConversion(StringToUIImageValueConverter.Instance);
            bindingSet.Apply();

            // Button styling is done in code after Apply: a title from Strings.Delete, a 1-point
            // black border, and a tag from Indexes.ItemButton.
            DeleteOrEditButton.SetTitle(Strings.Delete, UIControlState.Normal);
            DeleteOrEditButton.Layer.BorderWidth = 1;
            DeleteOrEditButton.Layer.BorderColor = UIColor.Black.CGColor;
            DeleteOrEditButton.Tag = Indexes.ItemButton;
        }

        [Outlet]
        private UILabel ActiveSubscriptionLabel { get; set; }

        [Outlet]
        private UIImageView CardTypeImage { get; set; }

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

        /// <summary>
        /// Uses the same dispose-then-null pattern for each outlet, so a repeated call skips
        /// outlets that are already released.
        /// </summary>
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
