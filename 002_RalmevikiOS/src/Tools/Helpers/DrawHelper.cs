/*
 * Collects static drawing helpers. They draw a text label in a rect with colour, font, alpha and
 * alignment, and filled rectangle, diamond and oval shapes. One more fills a rect with a gradient
 * built from colour and stop-location arrays, either vertical or horizontal.
 */
using CoreGraphics;
using Foundation;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class DrawHelper
    {
        private const float DIAMOND_SCALE_FACTOR = 1.2f;

        public static void DrawLabel(CGContext context, CGRect rect, string text, UIColor textColor, UIFont font, nfloat alpha, UITextAlignment alignment)
        {
        }

        public static void DrawRectFill(CGRect rect, UIColor fillColor)
        {
        }

        public static void DrawDiamondFill(CGContext context, CGRect rect, UIColor fillColor)
        {
            
        }


        public static void DrawOvalFill(CGRect rect, UIColor fillColor)
        {
        }

        public static void DrawGradientRect(CGContext context, CGRect rect, CGColor[] colors, nfloat[] locations, bool isVertical)
        {
        }
    }
}
