using System.Globalization;
using UIKit;

namespace Ralmevik.iOS.Tools
{
    public static class ColorFormatter
    {
        /// <summary>The colour of "#RRGGBB" or "#AARRGGBB" (black for text that is not one).</summary>
        public static UIColor HexToColor(string hex)
        {
            var digits = (hex ?? string.Empty).Trim().TrimStart('#');
            if (!uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                return UIColor.Black;
            if (digits.Length <= 6)
                value |= 0xFF000000;
            return UIColor.FromRGBA((int)((value >> 16) & 0xFF), (int)((value >> 8) & 0xFF), (int)(value & 0xFF), (int)(value >> 24));
        }
    }
}

namespace Ralmevik.Core.Tools.Constants
{
    /// <summary>The app's colours as hex text, as the buttons read them.</summary>
    public static class Constants
    {
        public static class Color
        {
            public const string Black = "#000000";
            public const string DarkBlack = "#1A1A1A";
            public const string White = "#FFFFFF";
            public const string LightGray = "#D8D8D8";
            public const string LighterGray = "#EEEEEE";
            public const string Red = "#D0021B";
        }
    }
}
