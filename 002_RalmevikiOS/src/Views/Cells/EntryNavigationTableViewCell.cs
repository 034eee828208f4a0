/*
 * Binds a row with a text field and an action button to an EntryNavigationCellViewModel. Tapping
 * the button runs ActionCommand, and the field shows the model's Value and hint. PlaceHolderText
 * hides the base property, so each set rebuilds the field's attributed placeholder at the
 * Dimens.InputPlaceHolderFontSize size. Setup adds nothing beyond the base class, and
 * ReleaseDesignerOutlets disposes the outlets.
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
    [Register("EntryNavigationTableViewCell")]
    public class EntryNavigationTableViewCell : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntryNavigationTableViewCell");
        /// <summary>
        /// Hides the base property so that each set also redraws the placeholder. An assignment
        /// made through a base-class reference skips the redraw.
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
        /// <summary>
        /// Only calls base.Setup. This cell adds no styling of its own.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();
        }

        /// <summary>
        /// Resizes the stylesheet placeholder font to Dimens.InputPlaceHolderFontSize. The other
        /// entry cells in these files use InputsPlaceHolder at its own size.
        /// </summary>
        public virtual void SetPlaceHolderAttributedText()
        {
            this.EntryTextField.AttributedPlaceholder = new NSAttributedString(this.PlaceHolderText, new UIStringAttributes()
            {
                Font = StyleSheet.InputsPlaceHolder.WithSize(Dimens.InputPlaceHolderFontSize),
                ForegroundColor = StyleSheet.ColorLight,
            });
        }

        #endregion

        #region Methods
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<EntryNavigationTableViewCell, EntryNavigationCellViewModel>();
            // The converter gets the constant false, so the action view's layer colour does not
            // change with the model.
            set.Bind(this.ActionView).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            set.Bind(this.TitleTextLabel).To(vm => vm.Title);
            set.Bind(this.EntryTextField).To(vm => vm.Value);
            // The binding targets the cell rather than the field, so HintText updates go through
            // the cell's PlaceHolderText.
            set.Bind(this).For(c => c.PlaceHolderText).To(vm => vm.HintText);
            // The default-property binding wires taps on the button to ActionCommand.
            set.Bind(this.ActionButton).To(vm => vm.ActionCommand);
            set.Bind(this.ErrorLabel).To(vm => vm.ErrorMessage);
            set.Bind(this.RequiredLabel).For(v => v.BindVisible()).To(vm => vm.IsRequiredVisibile);
            // The title area shows only while IsTitleVisible is true.
            set.Bind(this.TitleView).For(v => v.BindVisible()).To(vm => vm.IsTitleVisible);
            // Here too the converter gets the constant false, so the text field's layer colour
            // does not change with the model.
            set.Bind(this.EntryTextField).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();

            set.Apply();
        }
        #endregion

        #region Overrides

        #endregion

        #region Other methods

        #endregion

        [Outlet]
        private UIButton ActionButton { get; set; }

        [Outlet]
        private UIImageView ActionImageView { get; set; }

        [Outlet]
        private UIView ActionView { get; set; }

        [Outlet]
        private FormatTextField EntryTextField { get; set; }

        [Outlet]
        private UILabel ErrorLabel { get; set; }

        [Outlet]
        private UILabel RequiredLabel { get; set; }

        [Outlet]
        private UILabel TitleTextLabel { get; set; }

        [Outlet]
        private UIView TitleView { get; set; }

        [Outlet]
        private NSLayoutConstraint TitleViewTopContraint { get; set; }

        /// <summary>
        /// Disposes each connected outlet and constraint and clears the reference, so a repeat call
        /// skips it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.ActionButton != null)
            {
                this.ActionButton.Dispose();
                this.ActionButton = null;
            }

            if (this.ActionImageView != null)
            {
                this.ActionImageView.Dispose();
                this.ActionImageView = null;
            }

            if (this.ActionView != null)
            {
                this.ActionView.Dispose();
                this.ActionView = null;
            }

            if (this.EntryTextField != null)
            {
                this.EntryTextField.Dispose();
                this.EntryTextField = null;
            }

            if (this.ErrorLabel != null)
            {
                this.ErrorLabel.Dispose();
                this.ErrorLabel = null;
            }

            if (this.RequiredLabel != null)
            {
                this.RequiredLabel.Dispose();
                this.RequiredLabel = null;
            }

            if (this.TitleTextLabel != null)
            {
                this.TitleTextLabel.Dispose();
                this.TitleTextLabel = null;
            }

            if (this.TitleView != null)
            {
                this.TitleView.Dispose();
                this.TitleView = null;
            }

            if (this.TitleViewTopContraint != null)
            {
                this.TitleViewTopContraint.Dispose();
                this.TitleViewTopContraint = null;
            }
        }
    }
}
