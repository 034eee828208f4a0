using UIKit;

namespace Ralmevik.iOS.Util
{
    /// <summary>Questions about the device's display settings.</summary>
    public static class DeviceHelper
    {
        /// <summary>True when the user chose one of the larger text sizes.</summary>
        public static bool IsAccessibilityFontEnabled() =>
            UITraitCollection.CurrentTraitCollection.PreferredContentSizeCategory is UIContentSizeCategory.ExtraExtraLarge or UIContentSizeCategory.ExtraExtraExtraLarge;
    }
}
