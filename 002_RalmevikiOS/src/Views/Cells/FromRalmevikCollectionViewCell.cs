using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Shop;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Gallery item cell bound to a FromRalmevikSectionTileViewModel: an image loaded from its
    /// Image path, a heading and a caption.
    /// </summary>
    [Register(nameof(FromRalmevikCollectionViewCell))]
    public class FromRalmevikCollectionViewCell : BaseCollectionViewCell
    {
        static FromRalmevikCollectionViewCell()
        { 
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<FromRalmevikCollectionViewCell, FromRalmevikSectionTileViewModel>();


            // This binds through the custom "ImagePath" target on the image view, so the image is
            // loaded from the path string rather than assigned as a UIImage.
            set.Bind(Image)
                .For("ImagePath")
                .To(vm => vm.Image);

            set.Bind(HeadingTextLabel)
                .For(v => v.Text)
                .To(vm => vm.HeadingText);

            set.Bind(CaptionTextLabel)
                .For(v => v.Text)
                .To(vm => vm.CaptionText);

            set.Apply();

        }

        /// <summary>
        /// The caption is shown in a UITextView, not a label, though the outlet name says label.
        /// </summary>
        [Outlet]
        UITextView CaptionTextLabel { get; set; }

        [Outlet]
        UILabel HeadingTextLabel { get; set; }

        [Outlet]
        UIImageView Image { get; set; }

        [Outlet]
        UIStackView MainView { get; set; }

        /// <summary>
        /// Disposes and clears each outlet, the stack view included.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CaptionTextLabel != null)
            {
                CaptionTextLabel.Dispose();
                CaptionTextLabel = null;
            }

            if (HeadingTextLabel != null)
            {
                HeadingTextLabel.Dispose();
                HeadingTextLabel = null;
            }

            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }
        }
    }
}
