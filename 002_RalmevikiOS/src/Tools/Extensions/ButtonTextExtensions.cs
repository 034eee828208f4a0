using UIKit;

namespace Ralmevik.iOS.Views.Dialogs
{
    /// <summary>
    /// A button's text, as the dialogs set it: the title of its normal state.
    /// </summary>
    public static class ButtonTextExtensions
    {
        extension(UIButton button)
        {
            public string Text
            {
                set => button.SetTitle(value, UIControlState.Normal);
            }
        }
    }
}
