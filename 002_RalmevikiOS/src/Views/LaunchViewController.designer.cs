// The designer half of LaunchViewController (its nib's outlet).
using Foundation;

namespace Ralmevik.iOS.Views
{
    partial class LaunchViewController
    {
        [Outlet]
        UIKit.UIImageView _imageView { get; set; }
    }
}
