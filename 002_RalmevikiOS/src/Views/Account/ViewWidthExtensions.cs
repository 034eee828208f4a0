using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>The layout helper the pool profile editor calls.</summary>
    public static class ViewWidthExtensions
    {
        /// <summary>Fixes the view's width to the given points.</summary>
        public static void SetWidth(this UIView view, nfloat width)
        {
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            view.WidthAnchor.ConstraintEqualTo(width).Active = true;
        }
    }
}
