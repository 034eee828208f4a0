/*
 * Table cell for the order summary's customer block: it shows the customer's name, email and
 * mobile number, and lets the user enter an extra pickup person's first and last name.
 * ApplyBindings ties these views, the edit and add-pickup buttons, and the pickup form's height
 * and visibility to an OrderSummaryCustomerViewModel, with IsEditMode driving several of them. Two
 * write-only properties, set from outside, switch between showing the add-pickup button and
 * showing the pickup form. Both also put the edit button back to its localized title in the
 * primary colour. ReleaseDesignerOutlets disposes every outlet and clears its reference.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Validators;
using MvvmCross.Plugin.Visibility;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, which is how the
    /// designer file finds the class and connects its outlets.
    /// </summary>
    [Register("OrderShippingCustomerInfoTableViewCell")]
    public class OrderShippingCustomerInfoTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Write-only. True only unhides AdditionalPickupView. False hides it and also resets
        /// EditButton to the localized "_edit" title in AppColors.PrimaryColor.
        /// </summary>
        public bool AdditinalPickupViewVisibility
        {
            set
            {
                if (value)
                {
                    AdditionalPickupView.Hidden = !value;                   
                }
                else
                {
                    EditButton.SetTitleColor(AppColors.PrimaryColor, UIControlState.Normal);
                    EditButton.SetTitle("_edit".Localized(), UIControlState.Normal);
                    AdditionalPickupView.Hidden = !value;
                }
            }
        }

        /// <summary>
        /// Write-only switch between the add-pickup button and the pickup form. True shows the
        /// button at a height of 53, hides the form through AdditinalPickupViewVisibility and
        /// removes the stack spacing. False hides the button, collapses its height to 0, resets
        /// EditButton and restores 8 points of spacing.
        /// </summary>
        public bool AdditionalPickupButtonVisibility
        {
            set
            {
                if (value)
                {
                    AdditionalPickupButton.Hidden = !value;
                    // Hidden alone does not give up layout space, so the height constraint sets
                    // the button's room: 53 points here and 0 in the other branch.
                    AdditionalPickupButtonHeightconstraint.Constant = 53;
                    // Going through the other property rather than setting Hidden directly also
                    // resets the edit button's title and colour.
                    AdditinalPickupViewVisibility = false;
                    AdditionalPickupStackView.Spacing = 0;
                }
                else
                {
                    AdditionalPickupButton.Hidden = !value;
                    EditButton.SetTitleColor(AppColors.PrimaryColor, UIControlState.Normal);
                    EditButton.SetTitle("_edit".Localized(), UIControlState.Normal);
                    AdditionalPickupButtonHeightconstraint.Constant = 0;
                    AdditionalPickupStackView.Spacing = 8;
                }
            }
        }

        /// <summary>
        /// Outlets are connected by the designer file when the cell loads and are null before that;
        /// ReleaseDesignerOutlets disposes them.
        /// </summary>
        [Outlet]
        UIView AdditionalFirstNameView { get; set; }
        [Outlet]
        UIButton AdditionalPickupButton { get; set; }
        [Outlet]
        NSLayoutConstraint AdditionalPickupButtonHeightconstraint { get; set; }
        [Outlet]
        UITextField AdditionalPickupFirstNameTextField { get; set; }
        [Outlet]
        UITextField AdditionalPickupLastNameTextField { get; set; }
        [Outlet]
        UIView AdditionalPickupLastNameView { get; set; }
        [Outlet]
        UIStackView AdditionalPickupStackView { get; set; }
        [Outlet]
        UIView AdditionalPickupView { get; set; }
        [Outlet]
        NSLayoutConstraint AdditionalPickupViewHeightConstraint { get; set; }
        [Outlet]
        UILabel CustomerEmail { get; set; }
        [Outlet]
        UILabel CustomerMobileNo { get; set; }
        [Outlet]
        UILabel CustomerName { get; set; }
        [Outlet]
        UIButton EditButton { get; set; }
        [Outlet]
        UIView MainView { get; set; }
        [Outlet]
        UILabel PickupTextLabel { get; set; }

        /// <summary>
        /// Rounds the card's corners with the shared medium radius.
        /// </summary>
        protected override void Setup()
        {
            MainView.Layer.CornerRadius = Style.ViewCornerRadMedium;
        }

        /// <summary>
        /// Source names are properties of OrderSummaryCustomerViewModel. The two lambdas below cast
        /// DataContext to that type, so a different DataContext type makes them throw when they
        /// run.
        /// </summary>
        protected override void ApplyBindings()
        {
            // The stack's visibility follows IsEditMode through MvvmCross's visibility converter
            // rather than taking the raw bool.
            AdditionalPickupStackView.Bind(nameof(AdditionalPickupStackView.Hidden), nameof(OrderSummaryCustomerViewModel.IsEditMode),
                new MvxVisibilityValueConverter());

            CustomerName.Bind(nameof(CustomerName.Text), nameof(OrderSummaryCustomerViewModel.FullName));
            CustomerEmail.Bind(nameof(CustomerEmail.Text), nameof(OrderSummaryCustomerViewModel.Email));
            CustomerMobileNo.Bind(nameof(CustomerMobileNo.Text), nameof(OrderSummaryCustomerViewModel.MobileNumber));
            AdditionalPickupButton.Bind(nameof(AdditionalPickupButton.TouchUpInside), nameof(OrderSummaryCustomerViewModel.AdditionalPickupCommand));
            EditButton.Bind(nameof(EditButton.Hidden), nameof(OrderSummaryCustomerViewModel.EnableEdit));
            EditButton.Bind(nameof(EditButton.TouchUpInside), nameof(OrderSummaryCustomerViewModel.EditCommand));

            // The helper receives the text field, Hidden as the target, IsEditMode as the source,
            // and a lambda returning the negation of the current IsEditMode; with IsEditMode false
            // the lambda yields true.
            AdditionalFirstNameView.BindBackgroud(AdditionalPickupFirstNameTextField, nameof(AdditionalFirstNameView.Hidden), nameof(OrderSummaryCustomerViewModel.IsEditMode), () => !((OrderSummaryCustomerViewModel)(DataContext)).IsEditMode);
            // The first-name text is bound to AdditionalPickupFirstName together with
            // MvxFirstNameValidator and a callback. The callback puts the wrapping view back to
            // BackgroundPrimary and restores the localized placeholder in BackgroundSecondary.
            AdditionalPickupFirstNameTextField.Bind(nameof(AdditionalPickupFirstNameTextField.Text), nameof(OrderSummaryCustomerViewModel.AdditionalPickupFirstName),
                new MvxFirstNameValidator(), () =>
                {
                    AdditionalFirstNameView.BackgroundColor = AppColors.BackgroundPrimary;
                    AdditionalPickupFirstNameTextField.AttributedPlaceholder = new NSAttributedString("_first_name".Localized(), foregroundColor: AppColors.BackgroundSecondary);
                });

            // Same pattern as the first-name pair, using the last-name view, text field, validator
            // and placeholder.
            AdditionalPickupLastNameView.BindBackgroud(AdditionalPickupLastNameTextField, nameof(AdditionalPickupLastNameView.Hidden), nameof(OrderSummaryCustomerViewModel.IsEditMode), () => !((OrderSummaryCustomerViewModel)(DataContext)).IsEditMode);
            AdditionalPickupLastNameTextField.Bind(nameof(AdditionalPickupLastNameTextField.Text), nameof(OrderSummaryCustomerViewModel.AdditionalPickupLastName),
              new MvxLastNameValidator(), () =>
              {
                  AdditionalPickupLastNameView.BackgroundColor = AppColors.BackgroundPrimary;
                  AdditionalPickupLastNameTextField.AttributedPlaceholder = new NSAttributedString("_last_name".Localized(), foregroundColor: AppColors.BackgroundSecondary);
              });

            // The form's height constraint follows IsEditMode through MvxScaledValueConverter,
            // configured with From 85 and To 0.
            AdditionalPickupViewHeightConstraint.Bind(nameof(AdditionalPickupViewHeightConstraint.Constant), nameof(OrderSummaryCustomerViewModel.IsEditMode),
                new MvxScaledValueConverter() { From = 85, To = 0 });

            // Both field backgrounds get the same medium radius as MainView.
            AdditionalFirstNameView.Layer.CornerRadius = Style.ViewCornerRadMedium;
            AdditionalPickupLastNameView.Layer.CornerRadius = Style.ViewCornerRadMedium;
        }

        /// <summary>
        /// Disposes each outlet's native wrapper and sets the property to null; the null checks
        /// make a repeated call do nothing.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AdditionalFirstNameView != null)
            {
                AdditionalFirstNameView.Dispose();
                AdditionalFirstNameView = null;
            }

            if (AdditionalPickupButton != null)
            {
                AdditionalPickupButton.Dispose();
                AdditionalPickupButton = null;
            }

            if (AdditionalPickupButtonHeightconstraint != null)
            {
                AdditionalPickupButtonHeightconstraint.Dispose();
                AdditionalPickupButtonHeightconstraint = null;
            }

            if (AdditionalPickupFirstNameTextField != null)
            {
                AdditionalPickupFirstNameTextField.Dispose();
                AdditionalPickupFirstNameTextField = null;
            }

            if (AdditionalPickupLastNameTextField != null)
            {
                AdditionalPickupLastNameTextField.Dispose();
                AdditionalPickupLastNameTextField = null;
            }

            if (AdditionalPickupLastNameView != null)
            {
                AdditionalPickupLastNameView.Dispose();
                AdditionalPickupLastNameView = null;
            }

            if (AdditionalPickupStackView != null)
            {
                AdditionalPickupStackView.Dispose();
                AdditionalPickupStackView = null;
            }

            if (AdditionalPickupView != null)
            {
                AdditionalPickupView.Dispose();
                AdditionalPickupView = null;
            }

            if (AdditionalPickupViewHeightConstraint != null)
            {
                AdditionalPickupViewHeightConstraint.Dispose();
                AdditionalPickupViewHeightConstraint = null;
            }

            if (CustomerEmail != null)
            {
                CustomerEmail.Dispose();
                CustomerEmail = null;
            }

            if (CustomerMobileNo != null)
            {
                CustomerMobileNo.Dispose();
                CustomerMobileNo = null;
            }

            if (CustomerName != null)
            {
                CustomerName.Dispose();
                CustomerName = null;
            }

            if (EditButton != null)
            {
                EditButton.Dispose();
                EditButton = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (PickupTextLabel != null)
            {
                PickupTextLabel.Dispose();
                PickupTextLabel = null;
            }
        }
    }
}
