namespace Ralmevik.Core.Tools.Enums
{
    public static class TextStyleEnumExtensions
    {
        /// <summary>
        /// The text size a style stands for: the subtitle style is 16, the plain weights keep the
        /// header default of 18.
        /// </summary>
        public static float ToTextSize(this TextStyleEnum style)
            => style == TextStyleEnum.Subtitle1Bold ? 16f : 18f;
    }
}
