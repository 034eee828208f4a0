// Stand-in for Xamarin.Essentials.Platform, the Android hooks the activities call. Parameters are
// plain objects so this stand-in needs no Android stand-in: Init records the calling (main)
// thread; permission results need no routing here, as requests are answered at once.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(object activity, object bundle) => MainThread.Capture();

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, object grantResults)
        {
        }
    }
}
