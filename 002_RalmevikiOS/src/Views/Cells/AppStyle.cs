using System;
using CoreGraphics;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The entry fields' colours and the raised look of an open dropdown's title.</summary>
    public static class AppStyle
    {
        public static UIColor LightGrayColor => UIColor.LightGray;

        public static UIColor DarkGrayColor => UIColor.DarkGray;

        public static UIColor ClearColor => UIColor.Clear;

        public static UIColor WhiteColor => UIColor.White;

        /// <summary>A light shadow under the view.</summary>
        public static void LightShadow(UIView view)
        {
            view.Layer.ShadowColor = UIColor.Black.CGColor;
            view.Layer.ShadowOpacity = 0.1f;
            view.Layer.ShadowOffset = new CGSize(0, 2);
            view.Layer.ShadowRadius = 2;
        }
    }

    /// <summary>The dropdown's open and close animations.</summary>
    public static class UIViewAnimationExtensions
    {
        public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
            => UIView.Animate(duration, delay, options, animation, completion);
    }
}
