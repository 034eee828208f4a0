using System.Runtime.InteropServices;
using UIKit;

namespace Ralmevik.iOS.Tools.Extensions
{
    // The colour helper UIKitExtensions calls.
    public static partial class UIKitExtensions
    {
        /// <summary>
        /// The opaque colour a translucent colour shows as over white: each channel mixed with
        /// white by the colour's alpha, with full alpha.
        /// </summary>
        public static UIColor GetNonTransparentColorRGB(this UIColor color)
        {
            color.GetRGBA(out NFloat red, out NFloat green, out NFloat blue, out NFloat alpha);
            return UIColor.FromRGB(red * alpha + (1 - alpha), green * alpha + (1 - alpha), blue * alpha + (1 - alpha));
        }
    }
}
