/*
 * Adds two extension methods to UIScrollView: one centres a given view, with an optional keyboard
 * height and flags for insets and animation, and one restores scrolling from given edge insets.
 */
using CoreGraphics;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Extensions
{
    public static class ScrollExtensions
    {
        // Centering view
        public static void CenterView(this UIScrollView scrollView, UIView viewToCenter, nfloat keyboardHeight = default(nfloat), bool adjustContentInsets = true, bool animated = false)
        {
        }

        // Restore scroll position
        public static void RestoreScrollPosition(this UIScrollView scrollView, UIEdgeInsets edgeInsets)
        {
        }
    }
}
