using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>Button looks of the app theme.</summary>
    public static class AppThemeButtonExtensions
    {
        /// <summary>White see-through button with white text, for buttons laid over a picture.</summary>
        public static void ApplyAppThemeTranslucentButtonStyle(this UIButton button)
        {
            button.BackgroundColor = UIColor.White.ColorWithAlpha(0.3f);
            button.SetTitleColor(UIColor.White, UIControlState.Normal);
        }
    }
}
