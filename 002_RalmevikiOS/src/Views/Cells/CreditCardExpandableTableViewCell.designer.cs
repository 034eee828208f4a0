using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CreditCardExpandableTableViewCell
    {
        [Outlet]
        UIKit.UIStackView AffirmCardStackView { get; set; }

        [Outlet]
        UIKit.UIStackView AffirmMessageView { get; set; }

        [Outlet]
        UIKit.UIStackView AppleMessageView { get; set; }

        [Outlet]
        UIKit.UIStackView ApplePayCardStackView { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView CardImage { get; set; }

        [Outlet]
        UIKit.UILabel CardNumber { get; set; }

        [Outlet]
        UIKit.UILabel CardTypeLabel { get; set; }

        [Outlet]
        UIKit.UIImageView Chevron { get; set; }

        [Outlet]
        UIKit.UIStackView CreditCardStackView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint CreditHeightConstraint { get; set; }

        [Outlet]
        UIKit.UIView CreditView { get; set; }

        [Outlet]
        FormatTextField CVVEntry { get; set; }

        [Outlet]
        UIKit.UIButton CVVInfoButton { get; set; }

        [Outlet]
        UIKit.UIStackView CvvStackView { get; set; }

        [Outlet]
        UIKit.UIButton DeleteButton { get; set; }

        [Outlet]
        UIKit.UIButton EditButton { get; set; }

        [Outlet]
        UIKit.UIStackView EditStackView { get; set; }

        [Outlet]
        UIKit.UILabel ErrorMessage { get; set; }

        [Outlet]
        UIKit.UILabel ExpiredCardLabel { get; set; }

        [Outlet]
        UIKit.UILabel ExpiredDateLabel { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint HeightConstraint { get; set; }

        [Outlet]
        UIKit.UITableView OptionTable { get; set; }

        [Outlet]
        UIKit.UIStackView PayPalCardStackView { get; set; }

        [Outlet]
        UIKit.UIStackView PayPalMessageView { get; set; }

        [Outlet]
        UIKit.UIStackView RootView { get; set; }

        [Outlet]
        UIKit.UIImageView SelectedAffirmPaymentImage { get; set; }

        [Outlet]
        UIKit.UIImageView SelectedApplePaymentImage { get; set; }

        [Outlet]
        UIKit.UIImageView SelectedPayPalImage { get; set; }

        [Outlet]
        UIKit.UILabel Title { get; set; }

        [Outlet]
        UIKit.UILabel TotalAmount { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (AffirmCardStackView != null) {
                AffirmCardStackView.Dispose();
                AffirmCardStackView = null;
            }

            if (AffirmMessageView != null) {
                AffirmMessageView.Dispose();
                AffirmMessageView = null;
            }

            if (AppleMessageView != null) {
                AppleMessageView.Dispose();
                AppleMessageView = null;
            }

            if (ApplePayCardStackView != null) {
                ApplePayCardStackView.Dispose();
                ApplePayCardStackView = null;
            }

            if (CardImage != null) {
                CardImage.Dispose();
                CardImage = null;
            }

            if (CardNumber != null) {
                CardNumber.Dispose();
                CardNumber = null;
            }

            if (CardTypeLabel != null) {
                CardTypeLabel.Dispose();
                CardTypeLabel = null;
            }

            if (Chevron != null) {
                Chevron.Dispose();
                Chevron = null;
            }

            if (CreditCardStackView != null) {
                CreditCardStackView.Dispose();
                CreditCardStackView = null;
            }

            if (CreditHeightConstraint != null) {
                CreditHeightConstraint.Dispose();
                CreditHeightConstraint = null;
            }

            if (CreditView != null) {
                CreditView.Dispose();
                CreditView = null;
            }

            if (CVVEntry != null) {
                CVVEntry.Dispose();
                CVVEntry = null;
            }

            if (CVVInfoButton != null) {
                CVVInfoButton.Dispose();
                CVVInfoButton = null;
            }

            if (CvvStackView != null) {
                CvvStackView.Dispose();
                CvvStackView = null;
            }

            if (DeleteButton != null) {
                DeleteButton.Dispose();
                DeleteButton = null;
            }

            if (EditButton != null) {
                EditButton.Dispose();
                EditButton = null;
            }

            if (EditStackView != null) {
                EditStackView.Dispose();
                EditStackView = null;
            }

            if (ErrorMessage != null) {
                ErrorMessage.Dispose();
                ErrorMessage = null;
            }

            if (ExpiredCardLabel != null) {
                ExpiredCardLabel.Dispose();
                ExpiredCardLabel = null;
            }

            if (ExpiredDateLabel != null) {
                ExpiredDateLabel.Dispose();
                ExpiredDateLabel = null;
            }

            if (HeightConstraint != null) {
                HeightConstraint.Dispose();
                HeightConstraint = null;
            }

            if (OptionTable != null) {
                OptionTable.Dispose();
                OptionTable = null;
            }

            if (PayPalCardStackView != null) {
                PayPalCardStackView.Dispose();
                PayPalCardStackView = null;
            }

            if (PayPalMessageView != null) {
                PayPalMessageView.Dispose();
                PayPalMessageView = null;
            }

            if (RootView != null) {
                RootView.Dispose();
                RootView = null;
            }

            if (SelectedAffirmPaymentImage != null) {
                SelectedAffirmPaymentImage.Dispose();
                SelectedAffirmPaymentImage = null;
            }

            if (SelectedApplePaymentImage != null) {
                SelectedApplePaymentImage.Dispose();
                SelectedApplePaymentImage = null;
            }

            if (SelectedPayPalImage != null) {
                SelectedPayPalImage.Dispose();
                SelectedPayPalImage = null;
            }

            if (Title != null) {
                Title.Dispose();
                Title = null;
            }

            if (TotalAmount != null) {
                TotalAmount.Dispose();
                TotalAmount = null;
            }
        }
    }
}
