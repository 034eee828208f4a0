using UIKit;

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>The device screen's size in points.</summary>
    public static class ScreenSize
    {
        public static nfloat Width => UIScreen.MainScreen.Bounds.Width;
    }
}
