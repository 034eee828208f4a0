/*
 * Binds a card-entry row to an EntryCardCellViewModel. The row has a title, a formatted text field
 * with a hint, an error label, a required marker, a scan button and a card image loaded lazily
 * from a URL. Setup styles the views and sets the image placeholders once. ApplyBindings then
 * mirrors the leading inset into the trailing constraint and wires each outlet to the model.
 * NeedMargin reads and writes that symmetric horizontal inset, and ReleaseDesignerOutlets disposes
 * the outlets and constraints.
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
using Ralmevik.iOS.Helper;
using Ralmevik.iOS.Converters;
using EntryCardTableViewCellModel = Ralmevik.Core.ViewModels.Cells.EntryCardCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EntryCardTableViewCell")]
    public class EntryCardTableViewCell : BaseEntryTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EntryCardTableViewCell");
        #region Constructors

        protected override void Setup()
        {
            base.Setup();
            // Clips subviews to the card view's bounds.
            this.CardEntryView.ClipsToBounds = true;
            // Sets only the border width. The layer colour comes from the BindLayerColor binding
            // in ApplyBindings.
            this.CardEntryView.Layer.BorderWidth = 1;
            // Half of Dimens.ScanButtonSize makes a circle when the view is that size on each
            // side. For example, a size of 44 gives a radius of 22.
            this.ScanButtonView.Layer.CornerRadius = Dimens.ScanButtonSize / 2;
            this.ScanButtonView.ClipsToBounds = true;
            this.CardImage.Layer.CornerRadius = StyleSheet.CornerRadius;
            this.CardImage.Layer.BorderWidth = 0;

            // One bundle image serves as both the error placeholder and the default placeholder. A
            // failed load therefore looks the same as a card that has not loaded yet.
            var placeHolder = UIImage.FromBundle("CardPlaceholder");
            // Turns off the loading indicator, so the placeholder shows while the image loads. The
            // placeholder transition is animated.
            this.CardImage.ShowLoadingPlaceHolder = false;
            this.CardImage.ErrorPlaceholderImage = placeHolder;
            this.CardImage.DefaultPlaceholderImage = placeHolder;
            this.CardImage.AnimatePlaceholderImageTransition = true;
        }
        #endregion

        #region Methods

        #endregion

        #region Overrides
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // NeedMargin reads LeadingConstraints.Constant itself, so this line leaves the leading
            // value unchanged. The next line makes the trailing constant its negative: a leading
            // value of 16 gives a trailing value of -16.
            this.LeadingConstraints.Constant = this.NeedMargin;
            this.TrailingConstraints.Constant = -this.NeedMargin;

            var set = this.CreateBindingSet<EntryCardTableViewCell, EntryCardTableViewCellModel>();
            set.Bind(this.TitleLabel).To(vm => vm.Title);
            set.Bind(this.EntryTextField).To(vm => vm.Value);
            // The hint shows in the empty field and the check's message under it.
            set.Bind(this).For(c => c.PlaceHolderText).To(vm => vm.HintText);
            set.Bind(this.ErrorMessageLabel).To(vm => vm.ErrorMessage);
            set.Bind(this.ErrorMessageLabel).For(v => v.BindVisible()).To(vm => vm.IsInvalid);
            // Both highlight bindings feed the converter the constant false rather than a model
            // property. These layers therefore always get the converter's result for false and do
            // not change with IsInvalid.
            set.Bind(this.CardEntryView).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            set.Bind(this.EntryTextField).For(c => c.BindLayerColor()).ToConstant(false).WithConversion<ErrorHighlightConverter>();
            // The scan button runs the card scan.
            set.Bind(this.ScanButton).To(vm => vm.ScanCommand);
            // InverseBoolConverter maps ShowScanButton true to Hidden false, and ShowScanButton
            // false to Hidden true.
            set.Bind(this.ScanButton).For(v => v.Hidden).To(vm => vm.ShowScanButton).WithConversion<InverseBoolConverter>();
            set.Bind(this.RequiredLabel).For(v => v.BindVisible()).To(vm => vm.IsRequired);
            // The default image path and the card URL are separate model properties, and both go
            // to the lazy-loading image view.
            set.Bind(this.CardImage).For(i => i.DefaultImagePath).To(vm => vm.DefaultCardImagePath);


            set.Bind(this.CardImage)
               .For(i => i.ImageUrl)
               .To(vm => vm.CardImageUrl);

            // When editing ends in the field, the model's EditingEndedCommand runs.
            set.Bind(this.EntryTextField).For(v => v.EditingEnded).To(vm => vm.EditingEndedCommand);
            set.Apply();

        }

        /// <summary>
        /// The getter casts the constraint's floating-point constant to int and drops any fraction,
        /// so 12.5 reads as 12. The setter writes the value to both constraints and then negates
        /// the trailing one. Setting 8 leaves leading at 8 and trailing at -8.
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

        #region Other methods

        #endregion

        [Outlet]
        private UIView CardEntryView { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView CardImage { get; set; }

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
        private RoundedCornerButton ScanButton { get; set; }

        [Outlet]
        private UIStackView ScanButtonView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint TrailingConstraints { get; set; }

        /// <summary>
        /// Disposes each connected outlet, constraints included, and clears the reference so a
        /// repeat call passes over it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.CardEntryView != null)
            {
                this.CardEntryView.Dispose();
                this.CardEntryView = null;
            }

            if (this.CardImage != null)
            {
                this.CardImage.Dispose();
                this.CardImage = null;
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

            if (this.ScanButton != null)
            {
                this.ScanButton.Dispose();
                this.ScanButton = null;
            }

            if (this.ScanButtonView != null)
            {
                this.ScanButtonView.Dispose();
                this.ScanButtonView = null;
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
