/*
 * Lays out and binds an empty-state row: a title, a subtitle, a background image with rounded
 * corners and two buttons. Setup styles the outlets once. ApplyBindings then ties every outlet to
 * an EmptyStateCellViewModel, so the text, the image, the button commands and the button
 * visibility follow the model. The explicit IEmptyStateCell members give outside code the two
 * labels without exposing the private outlets. ReleaseDesignerOutlets disposes the outlets.
 */
using CoreGraphics;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Resources;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell for an empty or message screen: title, subtitle, rounded background image and up
    /// to two action buttons, all bound to EmptyStateCellViewModel.
    /// </summary>
    [Register("EmptyStateTableViewCell")]
    public class EmptyStateTableViewCell : BaseTableViewCell, IEmptyStateCell, IMvxBindingContextOwner
    {
        /// <summary>
        /// Holds the same string as the name in the Register attribute above.
        /// </summary>
        static readonly NSString CellIdentifier = new NSString("EmptyStateTableViewCell");

        #region Constructors
        /// <summary>
        /// Calls base.Setup first and then styles the outlets. Every line below dereferences an
        /// outlet, so the outlets must already be connected when this runs.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();

            // Without MasksToBounds the corner radius rounds only the layer's own background. With
            // it, the image content is clipped to the rounded corners as well.
            this.BackgroundImageView.Layer.MasksToBounds = true;
            this.BackgroundImageView.Layer.CornerRadius = StyleSheet.CornerRadius;

            this.TitleTextLabel.Font = StyleSheet.SubTitleFont;
            this.TitleTextLabel.TextColor = StyleSheet.ColorTitle;

            this.SubtitleTextLabel.Font = StyleSheet.SubMessageFont;
            this.SubtitleTextLabel.TextColor = StyleSheet.ColorTitle;

            // Starts hidden. The visibility binding in ApplyBindings shows it once
            // IsSecondaryButtonVisible is true.
            this.SecondaryButton.Hidden = true;
        }
        #endregion

        #region Methods
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // The binding set is typed to EmptyStateCellViewModel, so the cell's data context
            // must be that model or these paths resolve to nothing.
            var set = this.CreateBindingSet<EmptyStateTableViewCell, EmptyStateCellViewModel>();

            set.Bind(this.TitleTextLabel).To(vm => vm.TitleLabelText);
            set.Bind(this.SubtitleTextLabel).To(vm => vm.SubTextLabelText);
            // The model supplies a string, and StringToImageConvertor turns it into the UIImage
            // the image view needs.
            set.Bind(this.BackgroundImageView).For(i => i.Image).To(i => i.BackgroundImageViewSource).WithConversion<StringToImageConvertor>();
            // The title and the command are separate bindings on the same button. This one sets
            // the title text, and the default-property binding after it wires taps to
            // ActionButtonCommand.
            set.Bind(this.ActionButton).For(MvxIosPropertyBinding.UIButton_Title).To(vm => vm.ActionButtonText);
            set.Bind(this.ActionButton).To(vm => vm.ActionButtonCommand);
            set.Bind(this.ActionButton).For(v => v.BindVisible()).To(vm => vm.IsActionButtonVisible);
            set.Bind(this.SecondaryButton).For(MvxIosPropertyBinding.UIButton_Title).To(vm => vm.SecondaryButtonText);
            set.Bind(this.SecondaryButton).To(vm => vm.SecondaryButtonCommand);
            set.Bind(this.SecondaryButton).For(v => v.BindVisible()).To(vm => vm.IsSecondaryButtonVisible);

            // None of the bindings declared above take effect until Apply runs.
            set.Apply();
        }
        #endregion

        #region Overrides

        #endregion

        #region Other methods

        #endregion

        /// <summary>
        /// Code that holds the cell as IEmptyStateCell reaches the title label as
        /// AnchorMessageLabel and the subtitle label as MessageLabel.
        /// </summary>
        UILabel IEmptyStateCell.AnchorMessageLabel => this.TitleTextLabel;

        UILabel IEmptyStateCell.MessageLabel => this.SubtitleTextLabel;

        [Outlet]
        private RoundedCornerButton ActionButton { get; set; }

        [Outlet]
        private UIImageView BackgroundImageView { get; set; }

        [Outlet]
        private UIButton SecondaryButton { get; set; }

        [Outlet]
        private UILabel SubtitleTextLabel { get; set; }

        [Outlet]
        private UILabel TitleTextLabel { get; set; }

        /// <summary>
        /// Disposes each connected outlet and then sets it to null, so a second call skips the
        /// outlets it has already released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.ActionButton != null)
            {
                this.ActionButton.Dispose();
                this.ActionButton = null;
            }

            if (this.BackgroundImageView != null)
            {
                this.BackgroundImageView.Dispose();
                this.BackgroundImageView = null;
            }

            if (this.SecondaryButton != null)
            {
                this.SecondaryButton.Dispose();
                this.SecondaryButton = null;
            }

            if (this.SubtitleTextLabel != null)
            {
                this.SubtitleTextLabel.Dispose();
                this.SubtitleTextLabel = null;
            }

            if (this.TitleTextLabel != null)
            {
                this.TitleTextLabel.Dispose();
                this.TitleTextLabel = null;
            }
        }
    }
}
