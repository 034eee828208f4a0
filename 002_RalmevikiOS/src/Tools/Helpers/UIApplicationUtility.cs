/*
 * Tells whether any of the app's windows has a bottom safe-area inset above zero; with no windows
 * the answer is false.
 */
using System.Linq;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class UIApplicationUtility
    {
        public static bool IsIphoneX
        {
            get
            {
                return UIApplication.SharedApplication.Windows.Any(window => window.SafeAreaInsets.Bottom > 0);
            }
        }
    }
}
