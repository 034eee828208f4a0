namespace Ralmevik.Core.Tools.Extensions
{
    public static class StringLocalizationExtensions
    {
        /// <summary>
        /// The text the string table holds under this key; a key it does not hold is shown as is.
        /// </summary>
        public static string Localized(this string key)
            => Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;
    }
}
