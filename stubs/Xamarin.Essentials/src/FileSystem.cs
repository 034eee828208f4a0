// Stand-in for Xamarin.Essentials.FileSystem: the app's cache folder, a real folder in the device
// folder.
namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string CacheDirectory => DeviceFolder.Sub("Cache");
    }
}
