using Airship.iOS;
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Empty-state tile; also implements IEmptyStateCell so it can be treated through that
    /// interface.
    /// </summary>
    [Register(nameof(EmptyStateCollectionViewCell))]
    public class EmptyStateCollectionViewCell : BaseCollectionViewCell, IEmptyStateCell
    {
        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<EmptyStateCollectionViewCell, EmptyStateViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            set.Bind(SubtitleLabel).To(vm => vm.Subtitle);
            set.Bind(ActionButton).To(vm => vm.PrimaryButton);
            set.Bind(SecondaryButton).To(vm => vm.SecondaryButton);
            // Each button and label is hidden through the string converter, so an empty text hides
            // the view itself instead of showing an empty control.
            set.Bind(ActionButton).For(v => v.Hidden).To(vm => vm.PrimaryButton).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(SecondaryButton).For(v => v.Hidden).To(vm => vm.SecondaryButton).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(TitleLabel).For(v => v.Hidden).To(vm => vm.Title).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(SubtitleLabel).For(v => v.Hidden).To(vm => vm.Subtitle).WithConversion(typeof(StringToVisibilityConvertor));
            // The view model gives an image as a string, and the converter turns it into a
            // UIImage.
            set.Bind(ImageView).For(v => v.Image).To(vm => vm.Image).WithConversion(typeof(StringToImageConvertor));

            set.Apply();
        }

        /// <summary>
        /// Primary button uses the custom rounded button type, which must match the class declared
        /// in the layout file.
        /// </summary>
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
        /// Null checks make repeated release calls harmless.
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
