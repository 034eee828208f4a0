using Foundation;
using Ralmevik.Core.Tools;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseViewController<TViewModel>
    {
        /// <summary>The screen's texts and images by key, as the My Pool screens read them.</summary>
        protected readonly PreferenceKit _preferenceKit = new PreferenceKit();
    }

    /// <summary>
    /// Texts and images by key: a text is the app's own
    /// string resource of that key, else the key itself; an image is the bundle's image of that name.
    /// </summary>
    public class PreferenceKit
    {
        public string GetValue(string key) => Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;

        public UIImage GetUIImage(string name) => UIImage.FromBundle(name);
    }

    /// <summary>The bar button helper the My Pool screens call.</summary>
    public static class BarButtonThemeExtensions
    {
        /// <summary>Gives the bar button the app's navigation tint.</summary>
        public static void EnableAppThemeColour(this UIBarButtonItem item)
        {
            item.TintColor = Constant.Yellow;
        }
    }
}
