namespace Ralmevik.Core.Tools.Helpers
{
    public static class DeviceUtilities
    {
        /// <summary>
        /// Whether the app runs on a tablet. Xamarin.Essentials gives no device idiom here, so the
        /// device counts as a phone.
        /// </summary>
        public static bool IsTablet() => false;
    }
}
