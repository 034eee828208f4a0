/*
 * Cell with an expandable form for naming an additional pickup person. Two bool properties turn
 * view model flags into layout changes. One sets the form container's height constraint to 192 or
 * 0; the other toggles the button's height constraint and hidden state together. ApplyBindings
 * binds colors, placeholders and the two name fields in both directions, then the button's title
 * and command, and last the two visibility properties on the cell itself. It applies the set
 * before calling the base step.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.MetaResponses;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Address;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using AdditionPickupFormViewModel = Ralmevik.Core.ViewModels.Cells.AdditionPickupPersonCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AdditionPickupPersonTableViewCell")]
    public class AdditionPickupPersonTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// The getter reports visible whenever the height constant is above zero. Setting true
        /// gives 192 points and setting false collapses it to 0. For example, true sets Constant to
        /// 192 and the getter then returns true; false sets 0 and the getter returns false.
        /// </summary>
        public bool AdditinalPickupViewVisibility
        {
            get => AdditionalPickupViewHeightConstraint.Constant > 0;
            set
            {
                AdditionalPickupViewHeightConstraint.Constant = value ? 192 : 0;
            }
        }

        /// <summary>
        /// A true value hides the button and deactivates its height constraint; false shows it and
        /// reactivates the constraint. The getter returns Hidden, so it reads back the same value
        /// that was last set.
        /// </summary>
        public bool AdditionalPickupButtonVisibility
        {
            get => AdditionalPickupButton.Hidden;
            set
            {
                // The height constraint is active only while the button shows, so its fixed height
                // does not apply while the button is hidden.
                AdditionalPickupButtonHeightconstraint.Active = value ? false : true;
                AdditionalPickupButton.Hidden = value ? true : false;
            }
        }

        static AdditionPickupPersonTableViewCell()
        {
        }

        /// <summary>
        /// Both name fields get the same regular 16 font; their placeholder and text styling comes
        /// from the converters in ApplyBindings.
        /// </summary>
        protected override void Setup()
        {
            AdditionalPickupFirstNameTextField.Font = MetaConstants.MetropolisRegular16;
            AdditionalPickupLastNameTextField.Font = MetaConstants.MetropolisRegular16;
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AdditionPickupPersonTableViewCell, AdditionPickupFormViewModel>();
            set.Bind(MainView).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            // The two name containers take the same BackgroundColor string as MainView. It is
            // converted to a CGColor for their layers, so all three areas share one color.
            set.Bind(AdditionalFirstNameView).For(v => v.Layer.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(StringToCGColorValueConverter.Instance);
            set.Bind(AdditionalPickupLastNameView).For(v => v.Layer.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(StringToCGColorValueConverter.Instance);
            // FirstName and LastName supply the placeholder text. AdditionalpickupFirstName and
            // AdditionalpickupLastName supply the typed text, shown through
            // StringToAttributedStringValueConverter.
            set.Bind(AdditionalPickupFirstNameTextField).For(v => v.AttributedPlaceholder).To(vm => vm.FirstName).WithConversion(PlaceholderStingToAttributedStringValueConverter.Instance);
            set.Bind(AdditionalPickupLastNameTextField).For(v => v.AttributedPlaceholder).To(vm => vm.LastName).WithConversion(PlaceholderStingToAttributedStringValueConverter.Instance);
            set.Bind(AdditionalPickupFirstNameTextField).For(v => v.AttributedText).To(vm => vm.AdditionalpickupFirstName).WithConversion(StringToAttributedStringValueConverter.Instance);
            set.Bind(AdditionalPickupLastNameTextField).For(v => v.AttributedText).To(vm => vm.AdditionalpickupLastName).WithConversion(StringToAttributedStringValueConverter.Instance);
            set.Bind(AdditionalPickupButton).For(v => v.TintColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            // The names typed in the form go both ways; the button opens the form, then submits it.
            set.Bind(AdditionalPickupFirstNameTextField).To(vm => vm.AdditionalpickupFirstName);
            set.Bind(AdditionalPickupLastNameTextField).To(vm => vm.AdditionalpickupLastName);
            set.Bind(AdditionalPickupButton).For(v => v.BindTitle()).To(vm => vm.AdditionalPickupButtonTitle);
            set.Bind(AdditionalPickupButton).To(vm => vm.AdditionalpickupCommand);
            // Binding to the cell itself routes AdditionalPickUpFormVisibility and
            // AdditionalPickUpButtonVisibility through the two properties above. Each flag change
            // therefore becomes a constraint change rather than a plain Hidden toggle.
            set.Bind(this).For(v => v.AdditinalPickupViewVisibility).To(vm => vm.AdditionalPickUpFormVisibility);
            set.Bind(this).For(v => v.AdditionalPickupButtonVisibility).To(vm => vm.AdditionalPickUpButtonVisibility);
            // Unlike most cells in this group, this one applies its own set before
            // base.ApplyBindings runs.
            set.Apply();
            base.ApplyBindings();
        }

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
        UIView MainView { get; set; }

        /// <summary>
        /// Each outlet and each of the two constraints is disposed only if still set, then cleared,
        /// so a repeated call disposes nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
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

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }
        }
    }
}
