/*
 * Whether the app is in the foreground or the background.
 */
namespace Ralmevik.Core.Tools.Messages
{
    public enum AppState
    {
        Foreground,
        Background
    }
}
