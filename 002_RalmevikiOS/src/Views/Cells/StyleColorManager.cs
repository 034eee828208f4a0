using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The store cells' named colours.</summary>
    public static partial class StyleColorManager
    {
        /// <summary>The red of an availability warning.</summary>
        public static UIColor RedBase500 => UIColor.FromRGB(174, 10, 0);
    }
}
