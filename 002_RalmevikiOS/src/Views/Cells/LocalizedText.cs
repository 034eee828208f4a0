// The localized-text lookup the cells bind their fallback texts with.
// It reads the app's string resources (Ralmevik.Core.Tools.Strings) by key.
namespace Ralmevik.iOS.Views.Cells
{
    public static class LocalizedText
    {
        /// <summary>True with the text when the resources hold the key.</summary>
        public static bool TryGetValue(string key, out string value)
        {
            value = Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key, Ralmevik.Core.Tools.Strings.Culture);
            return value != null;
        }
    }
}
