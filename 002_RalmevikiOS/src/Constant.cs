using UIKit;

namespace Ralmevik.iOS
{
    /// <summary>
    /// Brand colours and font names of the app's appearance (navigation bar, bar buttons) and the
    /// order flag the add-to-cart dialog reads.
    /// </summary>
    public static class Constant
    {
        public static readonly UIColor RalmevikGeorgianOne = UIColor.FromRGB(0, 61, 121);
        public static readonly UIColor Yellow = UIColor.FromRGB(255, 209, 0);
        public const string RalmevikSardaneOtaku = "Inter-Bold";
        public static bool HasNewOrder { get; set; }
    }
}
