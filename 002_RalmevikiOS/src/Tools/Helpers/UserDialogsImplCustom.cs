/*
 * Subclass of the Acr.UserDialogs iOS implementation with an empty private static helper that
 * takes a view controller.
 */
using Acr.UserDialogs;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    public class UserDialogsImplCustom: UserDialogsImpl
    {
        private static void TrySetDatePickerStyle(UIViewController controller)
        {
        }
    }
}
