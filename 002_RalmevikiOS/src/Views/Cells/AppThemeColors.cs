// The theme colours the card cell reads by screen and role.
using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>The screens whose theme colours differ.</summary>
    public enum AppScreens
    {
        Cart
    }
}

namespace Ralmevik.iOS.Config
{
    public static partial class AppColors
    {
        /// <summary>The dark colour of a screen; the variant is its lighter tone.</summary>
        public static UIColor GetDarkColor(Ralmevik.iOS.Helpers.AppScreens screen, bool variant = false)
            => ColorUtil.HexToColor(variant ? "#3A4F7A" : "#1D2951");

        public static UIColor TermsTextColor() => ColorUtil.HexToColor(ColorUtil.SilverChalice);

        public static UIColor SecondaryBackgroundColor() => ColorUtil.HexToColor(ColorUtil.Concrete);

        public static UIColor PrimaryTextColor() => ColorUtil.HexToColor(ColorUtil.Graphite);
    }
}
