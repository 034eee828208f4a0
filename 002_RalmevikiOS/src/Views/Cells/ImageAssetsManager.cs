// The image assets the cells look up by key.
using UIKit;

namespace Ralmevik.Core.Managers.Config
{
    /// <summary>The keys of the app's image assets.</summary>
    public static partial class ConfigKeys
    {
        public const string AddPickupPerson = "AddPickupPerson";
    }
}

namespace Ralmevik.Resources.iOS.Managers
{
    /// <summary>Finds an image asset by its key in the app bundle.</summary>
    public static partial class ImageAssetsManager
    {
        public static UIImage GetImageAsset(string key) => UIImage.FromBundle(key);
    }
}
