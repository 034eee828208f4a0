/*
 * A nib-registered UIView with no outlets or behaviour of its own; it can be created from code or
 * by native handle.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using UIKit;

namespace Ralmevik.iOS
{
    [Register("NoInternetConnectionView")]
    public class NoInternetConnectionView : UIView
    {
        public NoInternetConnectionView() : base()
        {
        }

        public NoInternetConnectionView(IntPtr handle) : base(handle)
        {
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
