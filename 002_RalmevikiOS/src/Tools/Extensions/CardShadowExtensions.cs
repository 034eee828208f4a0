using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The soft shadow under a card-like cell view.
    /// </summary>
    public static class CardShadowExtensions
    {
        /// <summary>
        /// A light grey shadow straight below the view; <paramref name="strong"/> makes it darker
        /// and wider.
        /// </summary>
        public static void AddShadow(this UIView view, bool strong)
        {
            Ralmevik.iOS.Tools.Extensions.UIViewExtensions.AddShadow(view, UIColor.Black.CGColor, new CoreGraphics.CGSize(0, 2), strong ? 4f : 2f, strong ? 0.3f : 0.15f);
        }
    }

    /// <summary>
    /// Tags that tell a cell's own buttons apart from a tap on the row.
    /// </summary>
    public static class Indexes
    {
        public const int ItemButton = 1001;
    }
}
