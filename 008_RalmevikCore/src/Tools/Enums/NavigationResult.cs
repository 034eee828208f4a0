/*
 * Outcome of a navigation request; Failure is 0 and so the default.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum NavigationResult
    {
        Failure,
        Success,
        EnablingMapsApp,
        DownloadingMapsApp
    }
}
