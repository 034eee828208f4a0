using System.Windows.Input;
using CoreAnimation;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The header cell's separator and the commands its image carousel runs.</summary>
    public partial class ProductDetailHeaderTableViewCell
    {
        [Outlet]
        UIView SeparatorView { get; set; }

        /// <summary>Runs with the image picked in the carousel.</summary>
        public ICommand MediaItemSelectedCommand
        {
            get => (ImagesCollectionView?.Source as MvxCollectionViewSource)?.SelectionChangedCommand;
            set
            {
                if (ImagesCollectionView?.Source is MvxCollectionViewSource source)
                    source.SelectionChangedCommand = value;
            }
        }

        /// <summary>A tap on an image picks it, as a selection does.</summary>
        public ICommand TappedMediaItemCommand
        {
            get => MediaItemSelectedCommand;
            set => MediaItemSelectedCommand = value;
        }
    }

    public static class LayerFocusExtensions
    {
        /// <summary>Takes away the highlight a focused view's layer draws (its border and shadow).</summary>
        public static void DisableFocusEffect(this CALayer layer)
        {
            layer.BorderWidth = 0;
            layer.ShadowOpacity = 0;
        }
    }
}
