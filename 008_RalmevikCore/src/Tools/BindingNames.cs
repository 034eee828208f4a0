/*
 * Collects the string keys for custom view binding targets, and each constant's value is the same
 * text as its name. Bindings match targets by these strings, so a changed value stops matching any
 * place that still uses the old text. Change a value only together with every place that registers
 * or binds it.
 */
namespace Ralmevik.Core.Tools
{
    public static class BindingNames
    {
        public const string TextInputLayoutError = "TextInputLayoutError";
        public const string KeyboardAction       = "KeyboardAction";
        public const string Barcode              = "Barcode";
        public const string Toggled              = "Toggled";
        public const string TextAlignment        = "TextAlignment";
        public const string HasBorder            = "HasBorder";
        public const string DrawableRight        = "DrawableRight";
        public const string Transformation       = "Transformation";
        public const string WaterTest            = "WaterTest";
        public const string VariationSelectedBorder = "VariationSelectedBorder";
        public const string TextStyle            = "TextStyle";
        public const string SearchText           = "SearchText";
        public const string BackgroundDrawable   = "BackgroundDrawable";
        public const string ViewHeight           = "ViewHeight";
    }
}
