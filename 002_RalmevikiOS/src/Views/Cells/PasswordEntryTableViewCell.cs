/*
 * Renders one password field of a form as a table cell. Setup hides the title row. ApplyBindings
 * ties the text field, placeholder, side margins, hint labels and rounded background to a
 * PasswordEntryCellData. SetStateStyle restyles the field from that data's State. Several set-only
 * properties exist only as binding targets, which is how the view model reaches the layout
 * constraints, the background view and the show/hide behaviour of the password.
 */
using Foundation;
using Ralmevik.iOS.ViewModels.Entries;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The registered name lets the designer layout create this class by name and connect its
    /// outlets.
    /// </summary>
    [Register("PasswordEntryTableViewCell")]
    public class PasswordEntryTableViewCell : BaseEntryTableViewCell
    {
        static PasswordEntryTableViewCell()
        {

        }

        /// <summary>
        /// Typed view of the binding context. It is null whenever the context is not a
        /// PasswordEntryCellData, and SetStateStyle reads State from it directly, so that method
        /// needs the data to be set first.
        /// </summary>
        private PasswordEntryCellData CellData => DataContext as PasswordEntryCellData;

        /// <summary>
        /// Set-only binding target for the view model's margin. The trailing constraint gets the
        /// negated value: a margin of 16 sets the leading constant to 16 and the trailing constant
        /// to -16.
        /// </summary>
        public int NeedMargin
        {
            set
            {
                LeadingConstraints.Constant = value;
                TrailingConstraints.Constant = -value;
            }
        }

        /// <summary>
        /// Binding target for the view model's interaction. Every non-null value assigned here adds
        /// ToggleSecureEntry to its Requested event, so each request the view model raises reaches
        /// the text field.
        /// </summary>
        public IMvxInteraction<bool> SecureTextEntryInteraction
        {
            set
            {
                // Null until the cell is given its view model.
                if (value != null)
                    value.Requested += ToggleSecureEntry;
            }
        }

        /// <summary>
        /// The title row's top constraint is deactivated and the row hidden, leaving layout to the
        /// remaining constraints; the placeholder takes the title's place.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();
            TitleViewTopConstraint.Active = false;
            TitleView.Hidden = true;
        }

        /// <summary>
        /// Maps State to whether the field is enabled, its background, and the title colour. A
        /// state not listed leaves the current style as it is. IsError keeps the field editable but
        /// applies its own RGB background and title colour. IsSelected and IsDisabled both lock the
        /// field with the same tinted background.
        /// </summary>
        public override void SetStateStyle()
        {
            switch (CellData.State)
            {
                case EntryState.IsDefault:
                case EntryState.IsReactivated:
                    EntryTextField.Enabled = true;
                    EntryTextField.BackgroundColor = UIColor.White;
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                case EntryState.IsFilled:
                    EntryTextField.Enabled = true;
                    EntryTextField.BackgroundColor = UIColor.White;
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                // Focus sets no background, so the field keeps whatever background the previous
                // state applied.
                case EntryState.IsFocused:
                    EntryTextField.Enabled = true;
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                case EntryState.IsSelected:
                    EntryTextField.Enabled = false;
                    EntryTextField.BackgroundColor = UIColor.FromRGB(250, 245, 238);
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                case EntryState.IsDeselected:
                    EntryTextField.Enabled = true;
                    EntryTextField.BackgroundColor = UIColor.White;
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                case EntryState.IsDisabled:
                    EntryTextField.Enabled = false;
                    EntryTextField.BackgroundColor = UIColor.FromRGB(250, 245, 238);
                    TitleLabel.TextColor = UIColor.Black;
                    break;
                case EntryState.IsError:
                    EntryTextField.Enabled = true;
                    EntryTextField.BackgroundColor = UIColor.FromRGB(253, 238, 238);
                    TitleLabel.TextColor = UIColor.FromRGB(174, 10, 0);
                    break;
            }
        }

        /// <summary>
        /// Runs the base bindings first and then adds this cell's bindings on top; none of them
        /// take effect until Apply at the end.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PasswordEntryTableViewCell, PasswordEntryCellData>();

            bindingSet.Bind(EntryTextField).For(nameof(FormatTextField.MaxLength)).To(x => x.MaxLength);
            bindingSet.Bind(EntryTextField).To(x => x.Value);
            // A password input type makes the field secure from the start; the title row is hidden,
            // so the placeholder names the field.
            bindingSet.Bind(EntryTextField).For(BindingNames.InputType).To(x => x.InputType);
            // PlaceHolderText, NeedMargin, SecureTextEntryInteraction and HideRoundedBackground
            // are bound by property name, and nameof keeps those strings correct if a property is
            // renamed.
            bindingSet.Bind(this).For(nameof(PlaceHolderText)).To(x => x.HintText);
            bindingSet.Bind(this).For(nameof(NeedMargin)).To(x => x.NeedMargin);
            bindingSet.Bind(this).For(nameof(SecureTextEntryInteraction)).To(x => x.SecureTextEntryInteraction);
            // The disclaimer and the error message both take their text colour from the same
            // ErrorColor value.
            bindingSet.Bind(DisclaimerLabel).For(x => x.Text).To(x => x.DisclaimerText);
            bindingSet.Bind(DisclaimerLabel).For(x => x.TextColor).To(x => x.ErrorColor);
            bindingSet.Bind(ErrorMessageLabel).For(x => x.Text).To(x => x.ErrorMessage);
            bindingSet.Bind(ErrorMessageLabel).For(x => x.TextColor).To(x => x.ErrorColor);
            // An optional field hides the required marker; a required field shows it.
            bindingSet.Bind(RequiredLabel).For(x => x.Hidden).To(x => x.IsOptional);
            bindingSet.Bind(this).For(nameof(HideRoundedBackground)).To(x => x.HideRoundedBackground);

            bindingSet.Apply();
        }

        /// <summary>
        /// Handler for interaction requests; it passes each request on to the field's
        /// TogglePasswordReveal.
        /// </summary>
        private void ToggleSecureEntry(object sender, MvxValueEventArgs<bool> e)
        {
            EntryTextField.TogglePasswordReveal();
        }


        /// <summary>
        /// Set-only binding target: true hides the rounded background view behind the field, and
        /// false shows it.
        /// </summary>
        public bool HideRoundedBackground
        {
            set
            {
                ContentBackgroundView.Hidden = value;
            }
        }

        [Outlet]
        private UIView ContentBackgroundView { get; set; }

        [Outlet]
        private UILabel DisclaimerLabel { get; set; }

        [Outlet]
        private Ralmevik.iOS.CustomControls.PasswordTextField EntryTextField { get; set; }

        [Outlet]
        private UILabel ErrorMessageLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint LeadingConstraints { get; set; }

        [Outlet]
        private UILabel RequiredLabel { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private UIView TitleView { get; set; }

        [Outlet]
        private NSLayoutConstraint TitleViewTopConstraint { get; set; }

        [Outlet]
        private NSLayoutConstraint TrailingConstraints { get; set; }


        /// <summary>
        /// Disposes each designer outlet's native object and nulls the property. The null checks
        /// let the method run more than once without touching an object that has already been
        /// released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ContentBackgroundView != null)
            {
                ContentBackgroundView.Dispose();
                ContentBackgroundView = null;
            }

            if (DisclaimerLabel != null)
            {
                DisclaimerLabel.Dispose();
                DisclaimerLabel = null;
            }

            if (ErrorMessageLabel != null)
            {
                ErrorMessageLabel.Dispose();
                ErrorMessageLabel = null;
            }

            if (LeadingConstraints != null)
            {
                LeadingConstraints.Dispose();
                LeadingConstraints = null;
            }

            if (RequiredLabel != null)
            {
                RequiredLabel.Dispose();
                RequiredLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }

            if (TitleView != null)
            {
                TitleView.Dispose();
                TitleView = null;
            }

            if (TitleViewTopConstraint != null)
            {
                TitleViewTopConstraint.Dispose();
                TitleViewTopConstraint = null;
            }

            if (TrailingConstraints != null)
            {
                TrailingConstraints.Dispose();
                TrailingConstraints = null;
            }

            if (EntryTextField != null)
            {
                EntryTextField.Dispose();
                EntryTextField = null;
            }
        }
    }
}
