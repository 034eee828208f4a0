// The designer half of LaunchViewController (its nib's outlet), which the first commit lacks.
using Foundation;

namespace Ralmevik.iOS.Views
{
    partial class LaunchViewController
    {
        [Outlet]
        UIKit.UIImageView _imageView { get; set; }
    }
}
