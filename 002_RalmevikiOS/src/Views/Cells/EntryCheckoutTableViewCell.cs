/*
 * Binds a checkout entry row to an EntryCheckoutCellViewModel. The row has a bordered background,
 * a title area that can be hidden or moved, and a text field whose placeholder uses the
 * stylesheet's placeholder font and light colour. Setting PlaceHolderText and calling
 * SetStateStyle both rebuild that attributed placeholder. ApplyBindings fixes the horizontal inset
 * at 5 before it binds. The write-only NeedMargin and HideRoundedBackground let outside code
 * change the inset and the border afterwards.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.Resources;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EntryCheckoutTableViewCell")]
    public class EntryCheckoutTableViewCell : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntryCheckoutTableViewCell");
        /// <summary>
        /// Hides the base property so that every set also redraws the attributed placeholder. An
        /// assignment made through a BaseEntryTableViewCell reference reaches only the base setter
        /// and skips the redraw.
        /// </summary>
        public new string PlaceHolderText
        {
            get { return base.PlaceHolderText; }
            set
            {
                base.PlaceHolderText = value;
                this.SetPlaceHolderAttributedText();
            }
        }

        /// <summary>
        /// Write-only inset. The value goes to both constraints and the trailing one is then
        /// negated, so setting 8 gives leading 8 and trailing -8.
        /// </summary>
        public int NeedMargin
        {
            set
            {
                this.LeadingConstraints.Constant = this.TrailingConstraints.Constant = value;
                this.TrailingConstraints.Constant = -this.TrailingConstraints.Constant;
            }
        }
        #region Constructors
        protected override void Setup()
        {
            base.Setup();

            // A border width of 1 is the starting look. HideRoundedBackground can set it to 0 or
            // back to 1.
            this.BackgroundView.Layer.BorderWidth = 1;
            this.EntryTextField.KeyboardType = UIKeyboardType.Default;
        }

        /// <summary>
        /// Builds a new attributed string from PlaceHolderText on each call and replaces the
        /// field's placeholder with it. EntryTextField must already be connected.
        /// </summary>
        public virtual void SetPlaceHolderAttributedText()
        {
            this.EntryTextField.AttributedPlaceholder = new NSAttributedString(this.PlaceHolderText, new UIStringAttributes()
            {
                Font = StyleSheet.InputsPlaceHolder,
                ForegroundColor = StyleSheet.ColorLight,
            });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reapplies the placeholder after the base style update, so the placeholder keeps the
        /// stylesheet font and colour after each state change.
        /// </summary>
        public override void SetStateStyle()
        {
            base.SetStateStyle();
            this.SetPlaceHolderAttributedText();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Hard-coded inset: leading 5 and trailing -5. This replaces any NeedMargin value set
            // before the bindings were applied.
            this.LeadingConstraints.Constant = this.TrailingConstraints.Constant = 5;
            this.TrailingConstraints.Constant = -this.TrailingConstraints.Constant;

            var set = this.CreateBindingSet<EntryCheckoutTableViewCell, EntryCheckoutCellViewModel>();
            set.Bind(this.TitleLabel).To(vm => vm.Title);
            // The converter gets the constant false, so these layers keep the converter's result
            // for false whatever the model's state.
            set.Bind(this.BackgroundView).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            set.Bind(this.EntryTextField).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();

            set.Bind(this.RequiredLabel).For(v => v.BindVisible()).To(vm => vm.IsRequiredVisibile);
            set.Bind(this.TitleView).For(v => v.BindVisible()).To(vm => vm.IsTitleVisible);
            // Binds the constraint's Constant directly to TitleViewTop, so the model sets the top
            // offset of the title area.
            set.Bind(this.TitleViewTopConstraint).For(v => v.Constant).To(vm => vm.TitleViewTop);

            set.Apply();
        }

        /// <summary>
        /// Write-only switch. True removes the border (width 0), and false restores a width of 1.
        /// </summary>
        public bool HideRoundedBackground
        {
            set
            {
                if (value)
                {
                    this.BackgroundView.Layer.BorderWidth = 0;
                }
                else
                {
                    this.BackgroundView.Layer.BorderWidth = 1;
                }
            }
        }
        #endregion

        #region Overrides

        #endregion

        #region Other methods

        #endregion

        [Outlet]
        private UIView BackgroundView { get; set; }

        [Outlet]
        private UILabel DisclaimerLabel { get; set; }

        [Outlet]
        private FormatTextField EntryTextField { get; set; }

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
        /// Disposes each connected outlet and constraint and clears the reference, so a repeat call
        /// skips it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.BackgroundView != null)
            {
                this.BackgroundView.Dispose();
                this.BackgroundView = null;
            }

            if (this.DisclaimerLabel != null)
            {
                this.DisclaimerLabel.Dispose();
                this.DisclaimerLabel = null;
            }

            if (this.EntryTextField != null)
            {
                this.EntryTextField.Dispose();
                this.EntryTextField = null;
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

            if (this.TitleView != null)
            {
                this.TitleView.Dispose();
                this.TitleView = null;
            }

            if (this.TitleViewTopConstraint != null)
            {
                this.TitleViewTopConstraint.Dispose();
                this.TitleViewTopConstraint = null;
            }

            if (this.TrailingConstraints != null)
            {
                this.TrailingConstraints.Dispose();
                this.TrailingConstraints = null;
            }
        }
    }
}
