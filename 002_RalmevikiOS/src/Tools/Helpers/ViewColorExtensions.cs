using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>
    /// Paints a view in one of the app's background shades, by number: 0 clear, 1 black, 2 light
    /// gray, 3 white.
    /// </summary>
    public static class ViewColorExtensions
    {
        public static void MakeColor(this UIView view, int shade)
        {
            view.BackgroundColor = shade switch
            {
                1 => UIColor.Black,
                2 => UIColor.LightGray,
                3 => UIColor.White,
                _ => UIColor.Clear,
            };
        }
    }
}
