/*
 * Registers a FormatTextField subclass under the name PasswordTextField, so it can be created from
 * a nib or storyboard through its handle constructor. Besides that constructor it adds only one
 * constant.
 */
using CoreGraphics;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    [Register ("PasswordTextField")]
    public class PasswordTextField : FormatTextField
    {
        #region Member Variables

        private const float WIDTH = 32.0f;

        #endregion
        #region Methods

        public PasswordTextField (System.IntPtr handle) : base (handle){}

        #endregion
    }
}
