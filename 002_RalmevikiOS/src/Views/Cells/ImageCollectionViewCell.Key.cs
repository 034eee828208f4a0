using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The reuse key and nib the product header's image carousel registers this cell by.</summary>
    public partial class ImageCollectionViewCell
    {
        public static readonly NSString Key = new NSString(nameof(ImageCollectionViewCell));

        public static readonly UINib Nib = UINib.FromName(nameof(ImageCollectionViewCell), NSBundle.MainBundle);
    }
}
