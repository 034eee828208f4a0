/*
 * Defines a table cell, derived from BaseEntryTableViewCell, that binds a security-code entry row
 * to an EntrySecureCodeCellViewModel through the SecureCodeEntryTableCellVM alias. AwakeFromNib
 * sets the field's keyboard. ApplyBindings mirrors the leading inset into the trailing constraint
 * and wires the title, the required marker, the field value and the editing-ended command.
 * NeedMargin reads or writes that symmetric inset.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.Resources;
using Ralmevik.Core.ViewModels.Cells;
// using Ralmevik.UIKit; left out: a namespace Ralmevik.UIKit would hide UIKit for every file under Ralmevik, and nothing here uses it
using MvvmCross;
using MvvmCross.Platforms.Ios;
using MvvmCross.Commands;
using Ralmevik.Core.Entities;
using Ralmevik.iOS.CustomControls;
using SecureCodeEntryTableCellVM = Ralmevik.Core.ViewModels.Cells.EntrySecureCodeCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EntrySecureCodeTableCellViewModel")]
    public class EntrySecureCodeTableCellViewModel : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntrySecureCodeTableCellViewModel");

        #region Constructors
        /// <summary>
        /// Runs once the nib has connected the outlets, so SecurityCodeField is available.
        /// base.AwakeFromNib runs first.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            this.SecurityCodeField.KeyboardType = UIKeyboardType.Default;
        }
        #endregion

        #region Methods
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // NeedMargin reads the leading constant itself, so leading stays the same and trailing
            // becomes its negative. For example, 10 gives a trailing value of -10.
            this.LeadingConstraints.Constant = this.NeedMargin;
            this.TrailingConstraints.Constant = -this.NeedMargin;

            var set = this.CreateBindingSet<EntrySecureCodeTableCellViewModel, SecureCodeEntryTableCellVM>();
            set.Bind(this.TitleLabel).To(vm => vm.Title);
            set.Bind(this.RequiredLabel).For(v => v.BindVisible()).To(vm => vm.IsRequired);

            // The converter gets the constant false, so the field's layer colour does not change
            // with the model.
            set.Bind(this.SecurityCodeField).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            // The value is bound twice: once through the field's default binding property and once
            // two-way on its Value property. The two-way binding carries edits in the field back
            // into the model's Value.
            set.Bind(this.SecurityCodeField).To(vm => vm.Value);
            set.Bind(this.SecurityCodeField).For(v => v.Value).To(vm => vm.Value).TwoWay();
            // When editing ends in the field, the model's EditingEndedCommand runs.
            set.Bind(this.SecurityCodeField).For(v => v.EditingEnded).To(vm => vm.EditingEndedCommand);
            set.Apply();
        }

        /// <summary>
        /// The getter casts the floating-point constant to int and drops any fraction, so 12.5
        /// reads as 12. The setter writes both constraints and then negates the trailing one, so 8
        /// gives leading 8 and trailing -8.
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
        private UILabel ErrorMessageLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint LeadingConstraints { get; set; }

        [Outlet]
        private UILabel RequiredLabel { get; set; }

        [Outlet]
        private FormatTextField SecurityCodeField { get; set; }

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

            if (this.SecurityCodeField != null)
            {
                this.SecurityCodeField.Dispose();
                this.SecurityCodeField = null;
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
