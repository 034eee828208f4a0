// The part of HomeTabViewController that holds the carousel outlet and the signed-in
// user the carousel's visibility depends on.
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views
{
    public partial class HomeTabViewController
    {
        [Outlet]
        UIView CarouselView { get; set; }

        /// <summary>The signed-in user (the view model while one is signed in), else null.</summary>
        private object User => ViewModel != null && ViewModel.IsUserLoggedIn ? ViewModel : null;
    }
}
