/*
 * Shows one LoadingOverlay over the key window and removes it. Calls are not counted, so one
 * Dismiss ends any number of Shows.
 */
using UIKit;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>
    /// The app-wide busy indicator: a loading overlay over the key window.
    /// </summary>
    public class HUDIndicator
    {
        public static HUDIndicator Shared { get; } = new HUDIndicator();

        private LoadingOverlay _overlay;

        public void Show()
        {
            var window = UIApplication.SharedApplication?.KeyWindow;
            // With no key window, or with an overlay already up, Show does nothing.
            if (window == null || _overlay != null)
                return;
            _overlay = new LoadingOverlay(window.Bounds);
            window.AddSubview(_overlay);
        }

        public void Dismiss()
        {
            _overlay?.Hide();
            _overlay = null;
        }
    }
}
