/*
 * Bundles a font, a size and a text style as one value; the constructor takes an integer size and
 * stores it as a float.
 */
using UIKit;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Tools.Helpers
{
    public struct FontDescription
    {
        public Fonts font;
        public float size;
        public UIFontTextStyle style;

        public FontDescription(Fonts font, int size, UIFontTextStyle style)
        {
            this.font = font;
            this.size = size;
            this.style = style;
        }
    }
}
