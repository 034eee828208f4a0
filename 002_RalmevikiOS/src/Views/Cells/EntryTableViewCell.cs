/*
 * Binds a general text-entry row to an EntryCellViewModel. The row has a title, a formatted text
 * field, a hint, a disclaimer, an error message and a bordered background whose layer colour
 * follows IsInvalid through ErrorHighlightConverter. Setup styles the background once.
 * ApplyBindings wires each outlet, including the field's input type, enabled state and focus
 * event. SetStateStyle and the PlaceHolderText setter both rebuild the attributed placeholder, and
 * HideRoundedBackground turns the border off or back on.
 */
using CoreGraphics;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using Ralmevik.Resources;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.Extensions;
using MvvmCross.Binding;
using Ralmevik.Core.Resources;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EntryTableViewCell")]
    public class EntryTableViewCell : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntryTableViewCell");
        /// <summary>
        /// Hides the base property so that each set also redraws the attributed placeholder. An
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
        #region Constructors

        protected override void Setup()
        {
            base.Setup();
            // Clips subviews to the background view's bounds. The next line gives the background a
            // border of width 1, which HideRoundedBackground can change later.
            this.BackgroundView.ClipsToBounds = true;
            this.BackgroundView.Layer.BorderWidth = 1;
        }

        /// <summary>
        /// Builds a new attributed string from PlaceHolderText on every call and replaces the
        /// field's placeholder with it. EntryTextField must already be connected.
        /// </summary>
        public virtual void SetPlaceHolderAttributedText()
        {
            this.EntryTextField.AttributedPlaceholder = new NSAttributedString(this.PlaceHolderText, new UIStringAttributes()
            {
                Font = StyleSheet.InputsPlaceHolder,
                ForegroundColor = StyleSheet.ColorLight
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

            var set = this.CreateBindingSet<EntryTableViewCell, EntryCellViewModel>();
            set.Bind(this.TitleLabel).To(vm => vm.Title);
            set.Bind(this.EntryTextField).To(vm => vm.Value);
            // When IsEnabled is false, the field takes no input.
            set.Bind(this.EntryTextField).For(v => v.Enabled).To(vm => vm.IsEnabled);
            // Focusing the field runs the view model's focus command (the address entry opens its
            // suggestions this way).
            set.Bind(this.EntryTextField).For(nameof(UITextField.Started)).To(vm => vm.OnReceivedFocus);
            // The binding targets the cell rather than the field, so HintText updates go through
            // the cell's PlaceHolderText setter above.
            set.Bind(this).For(c => c.PlaceHolderText).To(vm => vm.HintText);
            // Unlike the constant bindings in the other entry cells, both highlight bindings here
            // follow IsInvalid. The background and the field layers therefore change colour with
            // the validation state.
            set.Bind(this.BackgroundView).For(c => c.BindLayerColor()).To(vm => vm.IsInvalid).WithConversion<ErrorHighlightConverter>();
            set.Bind(this.EntryTextField).For(c => c.BindLayerColor()).To(vm => vm.IsInvalid).WithConversion<ErrorHighlightConverter>();
            set.Bind(this.ErrorMessageLabel).To(vm => vm.ErrorMessage);
            // The error label shows only while IsInvalid is true.
            set.Bind(this.ErrorMessageLabel).For(v => v.BindVisible()).To(vm => vm.IsInvalid);
            set.Bind(this.DisclaimerLabel).To(vm => vm.DisclaimerText);
            // The model's InputType reaches the field through the binding target named in
            // BindingNames.InputType.
            set.Bind(this.EntryTextField).For(BindingNames.InputType).To(vm => vm.InputType);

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
        private UILabel RequiredLabel { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private UIView TitleView { get; set; }

        [Outlet]
        private NSLayoutConstraint TitleViewTopConstraint { get; set; }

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
        }
    }
}
