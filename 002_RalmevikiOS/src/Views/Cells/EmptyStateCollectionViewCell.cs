/*
 * Empty-state collection cell showing a title, a subtitle, a background image and up to two
 * buttons from an EmptyStateCellViewModel. Each text both fills its view and, through
 * StringToVisibilityConvertor, sets that view's Hidden flag, so every view's visibility follows
 * its own text. Each button also gets a command for taps. The title and subtitle labels are handed
 * out through IEmptyStateCell as the anchor message and message labels.
 */
using Airship.iOS;
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(EmptyStateCollectionViewCell))]
    public class EmptyStateCollectionViewCell : BaseCollectionViewCell, IEmptyStateCell
    {
        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<EmptyStateCollectionViewCell, EmptyStateCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.TitleLabelText);
            set.Bind(SubtitleLabel).To(vm => vm.SubTextLabelText);
            // UIButton_Title targets the button's title. The next binding on the same button has
            // no For, so it uses the default target: the command run on tap.
            set.Bind(ActionButton).For(MvxIosPropertyBinding.UIButton_Title).To(vm => vm.ActionButtonText);
            set.Bind(ActionButton).To(vm => vm.ActionButtonCommand);
            set.Bind(SecondaryButton).For(MvxIosPropertyBinding.UIButton_Title).To(vm => vm.SecondaryButtonText);
            set.Bind(SecondaryButton).To(vm => vm.SecondaryButtonCommand);
            // Hiding is driven by the same strings that fill the buttons and labels, so no
            // separate visibility flags are needed.
            set.Bind(ActionButton).For(v => v.Hidden).To(vm => vm.ActionButtonText).WithConversion<StringToVisibilityConvertor>();
            set.Bind(SecondaryButton).For(v => v.Hidden).To(vm => vm.SecondaryButtonText).WithConversion<StringToVisibilityConvertor>();
            set.Bind(TitleLabel).For(v => v.Hidden).To(vm => vm.TitleLabelText).WithConversion<StringToVisibilityConvertor>();
            set.Bind(SubtitleLabel).For(v => v.Hidden).To(vm => vm.SubTextLabelText).WithConversion<StringToVisibilityConvertor>();
            // StringToImageConvertor turns the view model's string into the image shown behind the
            // content.
            set.Bind(ImageView).For(v => v.Image).To(vm => vm.BackgroundImageViewSource).WithConversion<StringToImageConvertor>();

            set.Apply();
        }

        /// <summary>
        /// These are explicit interface members, so the labels can be reached only through an
        /// IEmptyStateCell reference, not through the class itself.
        /// </summary>
        UILabel IEmptyStateCell.AnchorMessageLabel => TitleLabel;

        UILabel IEmptyStateCell.MessageLabel => SubtitleLabel;

        [Outlet]
        RoundedCornerButton ActionButton { get; set; }

        [Outlet]
        UIImageView ImageView { get; set; }

        [Outlet]
        UIButton SecondaryButton { get; set; }

        [Outlet]
        UILabel SubtitleLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is set, skipping unconnected ones.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ActionButton != null)
            {
                ActionButton.Dispose();
                ActionButton = null;
            }

            if (ImageView != null)
            {
                ImageView.Dispose();
                ImageView = null;
            }

            if (SecondaryButton != null)
            {
                SecondaryButton.Dispose();
                SecondaryButton = null;
            }

            if (SubtitleLabel != null)
            {
                SubtitleLabel.Dispose();
                SubtitleLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
