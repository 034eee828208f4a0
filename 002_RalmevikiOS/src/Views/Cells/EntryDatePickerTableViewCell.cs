/*
 * Binds a date-entry row to an EntryDatePickerCellViewModel through a DatePickerTextField limited
 * to future dates. The row also has a title, a required marker, a hint and an error message.
 * AwakeFromNib configures the picker field once the nib has loaded. ApplyBindings then mirrors the
 * leading inset into the trailing constraint and wires the outlets, and NeedMargin reads or writes
 * that symmetric inset.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.Resources;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross;
using MvvmCross.Platforms.Ios;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Commands;
using Ralmevik.Core.Entities;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EntryDatePickerTableViewCell")]
    public class EntryDatePickerTableViewCell : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntryDatePickerTableViewCell");
        #region Constructors
        /// <summary>
        /// Runs after the nib has connected the outlets, so EntryDatePickerField is available here.
        /// base.AwakeFromNib runs first.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Sets the ordinary keyboard type on the picker field.
            this.EntryDatePickerField.KeyboardType = UIKeyboardType.Default;
            // A card's expiry: the year wheel runs from this year on.
            this.EntryDatePickerField.OnlyFutureDates = true;
        }

        #endregion

        #region Methods
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Reads NeedMargin, which is the leading constant itself, so leading stays the same
            // and trailing becomes its negative. For example, 12 gives a trailing value of -12.
            this.LeadingConstraints.Constant = this.NeedMargin;
            this.TrailingConstraints.Constant = -this.NeedMargin;

            var set = this.CreateBindingSet<EntryDatePickerTableViewCell, EntryDatePickerCellViewModel>();
            set.Bind(this.TitleLabel).To(vm => vm.Title);
            // The converter gets the constant false, so the picker field's layer colour does not
            // change with IsInvalid.
            set.Bind(this.EntryDatePickerField).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            // The default-property binding shows vm.Value and the two-way SelectedDate binding
            // carries the picked date; dropping the TwoWay line stops picker changes from
            // reaching the view model.
            set.Bind(this.EntryDatePickerField).To(vm => vm.Value);
            set.Bind(this.EntryDatePickerField).For(v => v.SelectedDate).To(vm => vm.SelectedDate).TwoWay();
            set.Bind(this.RequiredLabel).For(v => v.BindVisible()).To(vm => vm.IsRequiredVisibile);
            // The hint shows in the empty field and the check's message under it.
            set.Bind(this).For(c => c.PlaceHolderText).To(vm => vm.HintText);
            // The error text and its visibility come from separate properties. The label shows
            // only while IsInvalid is true.
            set.Bind(this.ErrorMessageLabel).To(vm => vm.ErrorMessage);
            set.Bind(this.ErrorMessageLabel).For(v => v.BindVisible()).To(vm => vm.IsInvalid);

            set.Apply();
        }

        /// <summary>
        /// The getter casts the floating-point constant to int and drops any fraction. The setter
        /// writes the value to both constraints and then negates the trailing one, so 8 gives
        /// leading 8 and trailing -8.
        /// </summary>
        public int NeedMargin
        {
            get { return (int)this.LeadingConstraints.Constant; }
            set
            {
                this.LeadingConstraints.Constant = this.TrailingConstraints.Constant = value;
                this.TrailingConstraints.Constant = -this.TrailingConstraints.Constant;
            }
        }
        #endregion

        #region Overrides

        #endregion

        #region Other methods

        #endregion

        [Outlet]
        private UILabel DisclaimerLabel { get; set; }

        [Outlet]
        private DatePickerTextField EntryDatePickerField { get; set; }

        [Outlet]
        private UILabel ErrorMessageLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint LeadingConstraints { get; set; }

        [Outlet]
        private UILabel RequiredLabel { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint TrailingConstraints { get; set; }

        /// <summary>
        /// Disposes each connected outlet and constraint and clears the reference, so a repeat call
        /// skips it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.DisclaimerLabel != null)
            {
                this.DisclaimerLabel.Dispose();
                this.DisclaimerLabel = null;
            }

            if (this.EntryDatePickerField != null)
            {
                this.EntryDatePickerField.Dispose();
                this.EntryDatePickerField = null;
            }

            if (this.ErrorMessageLabel != null)
            {
                this.ErrorMessageLabel.Dispose();
                this.ErrorMessageLabel = null;
            }

            if (this.LeadingConstraints != null)
            {
                this.LeadingConstraints.Dispose();
                this.LeadingConstraints = null;
            }

            if (this.RequiredLabel != null)
            {
                this.RequiredLabel.Dispose();
                this.RequiredLabel = null;
            }

            if (this.TitleLabel != null)
            {
                this.TitleLabel.Dispose();
                this.TitleLabel = null;
            }

            if (this.TrailingConstraints != null)
            {
                this.TrailingConstraints.Dispose();
                this.TrailingConstraints = null;
            }
        }
    }
}
