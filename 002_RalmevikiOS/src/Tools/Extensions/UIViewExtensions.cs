/*
 * Draws borders, shadows and underlines on views and labels through Core Animation layers and
 * attributed text. Border layers carry names from BorderLayerName, and RemoveBorders finds layers
 * by those names. The rounded AddBorder removes its earlier layer before adding a new one, while
 * the single-edge helpers add one more layer per call. Geometry comes from the view's Bounds and
 * Frame at call time, so these calls belong after layout.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoreAnimation;
using CoreFoundation;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Session.MaintenanceReminders;
using Ralmevik.Core.ViewModels.Session.Navigation;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.SAL.Abstract;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using UIKit;
using Ralmevik.Core.Constants;

namespace Ralmevik.iOS.Tools.Extensions
{
    public static class UIViewExtensions
    {
        /// <summary>
        /// RemoveBorders matches these five names by substring. A custom layer name that contains
        /// one of them, such as "TopLine", is removed along with that name's borders.
        /// </summary>
        public static class BorderLayerName
        {
            public const string Top = "Top";
            public const string Bottom = "Bottom";
            public const string Left = "Left";
            public const string Right = "Right";
            public const string Rounded = "Rounded";
        }

        public enum ShadowLocation
        {
            Bottom,
            Top
        }

        /// <summary>
        /// Strokes a rounded outline over the view with a clear fill. Any earlier layer whose name
        /// contains "Rounded" is removed first, so repeated calls replace the outline instead of
        /// stacking. A negative width becomes 1, while 0 is kept as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorder(this UIView view, UIColor borderColor, float cornerRadius = 5f, float borderWidth = 1f)
        {
            var x = view.Bounds.X;
            var y = view.Bounds.Y;
            var width = view.Frame.Width - x;
            var height = view.Frame.Height - y;
            var borderRect = new CoreGraphics.CGRect(x, y, width, height);
            var layerName = BorderLayerName.Rounded;
            //delete the old layer if it exists.
            view.RemoveBorders(layerName);
            if (borderWidth < 0)
                borderWidth = 1;
            CoreAnimation.CAShapeLayer borderLayer = new CoreAnimation.CAShapeLayer()
            {
                CornerRadius = cornerRadius,
                AffineTransform = view.Transform,
                BackgroundColor = null,
                Opaque = false,
                Frame = borderRect,
                StrokeColor = borderColor.CGColor,
                LineWidth = borderWidth,
                FillColor = UIColor.Clear.CGColor,
                Name = layerName
            };
            borderLayer.Path = UIBezierPath.FromRoundedRect(borderRect, cornerRadius).CGPath;
            view.Layer.AddSublayer(borderLayer);
        }

        /// <summary>
        /// The same outline as the overload above, but with the interior and layer background
        /// filled with backgroundColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorder(this UIView view, UIColor backgroundColor, UIColor borderColor, float cornerRadius = 5f, float borderWidth = 1f)
        {
            var x = view.Bounds.X;
            var y = view.Bounds.Y;
            var width = view.Frame.Width - x;
            var height = view.Frame.Height - y;
            var borderRect = new CoreGraphics.CGRect(x, y, width, height);
            var layerName = BorderLayerName.Rounded;
            //delete the old layer if it exists.
            view.RemoveBorders(layerName);
            if (borderWidth < 0)
                borderWidth = 1;

            CoreAnimation.CAShapeLayer borderLayer = new CoreAnimation.CAShapeLayer()
            {
                CornerRadius = cornerRadius,
                AffineTransform = view.Transform,
                BackgroundColor = backgroundColor.CGColor,
                Opaque = false,
                Frame = borderRect,
                StrokeColor = borderColor.CGColor,
                LineWidth = borderWidth,
                FillColor = backgroundColor.CGColor,
                Name = layerName
            };
            borderLayer.Path = UIBezierPath.FromRoundedRect(borderRect, cornerRadius).CGPath;
            view.Layer.AddSublayer(borderLayer);
        }

        /// <summary>
        /// Adds a 1-point filled strip named borderLayerName. Nothing earlier is removed, so
        /// calling RemoveBorders with the same name first keeps strips from piling up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddBorderUtility(this UIView view, NFloat x, NFloat y, NFloat width, NFloat height, UIColor color, string borderLayerName)
        {
            var borderRect = new CoreGraphics.CGRect(x, y, width, height);
            CoreAnimation.CAShapeLayer borderLayer = new CoreAnimation.CAShapeLayer
            {
                AffineTransform = view.Transform,
                BackgroundColor = color.CGColor,
                Opaque = false,
                Frame = borderRect,
                StrokeColor = color.CGColor,
                LineWidth = (float)1,
                Name = borderLayerName
            };
            borderLayer.Path = UIBezierPath.FromRect(borderRect).CGPath;
            view.Layer.AddSublayer(borderLayer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorderTop(this UIView view, UIColor color, string borderLayerName = BorderLayerName.Top)
        {
            view.AddBorderUtility(view.Bounds.GetMinX(), view.Bounds.GetMinY(), view.Frame.Width, 1.0f, color, borderLayerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorderBottom(this UIView view, UIColor color, string borderLayerName = BorderLayerName.Bottom, NFloat? width = null)
        {
            if (width == null)
            width = view.Frame.Width;
            // The strip sits in the last point row of the view's height. When no width is given,
            // it spans the full frame width.
            view.AddBorderUtility(view.Bounds.GetMinX(), (view.Frame.Height - 1.0f), (NFloat)width, 1.0f, color, borderLayerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorderRight(this UIView view, UIColor color, string borderLayerName = BorderLayerName.Right)
        {
            // The strip sits in the last point column of the view's width.
            view.AddBorderUtility((view.Frame.Width - 1), view.Bounds.GetMinY(), 1.0f, view.Frame.Height, color, borderLayerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddBorderLeft(this UIView view, UIColor color, string borderLayerName = BorderLayerName.Left)
        {
            view.AddBorderUtility(view.Bounds.GetMinX(), view.Bounds.GetMinY(), 1.0f, view.Frame.Height, color, borderLayerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveBorders(this UIView view, bool rounded)
        {
            // true removes the rounded outlines added by AddBorder.
            view.RemoveBorders(rounded ? BorderLayerName.Rounded : "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveBorders(this UIView view, string layerName)
        {
            // The five known names match by Contains, and any other name must match exactly. A
            // view with no sublayers yields an empty array, so nothing is removed.
            CoreAnimation.CALayer[] borderLayer = view.Layer.Sublayers?.Where(layer =>
            {
                if (layerName == BorderLayerName.Rounded)
                    return layer.Name is not null && layer.Name.Contains(BorderLayerName.Rounded);
                if (layerName == BorderLayerName.Bottom)
                    return layer.Name is not null && layer.Name.Contains(BorderLayerName.Bottom);
                if (layerName == BorderLayerName.Top)
                    return layer.Name is not null && layer.Name.Contains(BorderLayerName.Top);
                if (layerName == BorderLayerName.Right)
                    return layer.Name is not null && layer.Name.Contains(BorderLayerName.Right);
                if (layerName == BorderLayerName.Left)
                    return layer.Name is not null && layer.Name.Contains(BorderLayerName.Left);
                return layer.Name == layerName;
            }).ToArray() ?? Array.Empty<CoreAnimation.CALayer>();
            foreach (var layer in borderLayer)
                layer.RemoveFromSuperLayer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBackgroundGradient(this UIImageView view, CoreGraphics.CGColor[] colors)
        {
            var gradLayer = new CAGradientLayer();
            gradLayer.Frame = view.Bounds;
            // ZPosition -1 draws the gradient behind sublayers at the default 0. With
            // CAGradientLayer's default points, the colors run from top to bottom. Each call adds
            // another layer.
            gradLayer.ZPosition = -1;
            gradLayer.Colors = colors;
            view.Layer.AddSublayer(gradLayer);
        }

        /// <summary>
        /// Builds a stadium shape whose end radius is half the height. For a 100 × 40 rect the
        /// radius is 20, the arc centres are x = 20 and x = 80, and the path runs along the top
        /// edge, around the right arc, back along the bottom and around the left arc. Only the
        /// rect's size is used, so the path always starts at the layer's origin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DrawRoundedRect(CoreAnimation.CAShapeLayer layer, CoreGraphics.CGRect rect, UIColor color, bool filled)
        {
            var radius = rect.Height / 2;
            //center of right arc
            var rightCenterX = rect.Width - radius;

            //center of left arc
            var leftCenterX = radius;

            var path = new CoreGraphics.CGPath();
            path.MoveToPoint(leftCenterX, 0);
            path.AddLineToPoint(rightCenterX, 0);
            path.AddArc(rightCenterX, radius, radius, 1.5f * (float)Math.PI, 0.5f * (float)Math.PI, true);
            path.AddLineToPoint(leftCenterX, rect.Height);
            path.AddArc(leftCenterX, radius, radius, 0.5f * (float)Math.PI, 1.5f * (float)Math.PI, true);
            path.CloseSubpath();
            layer.FillColor = filled ? color.CGColor : UIColor.Clear.CGColor;
            // When unfilled, the shape is drawn as a 3-point stroke in the color. When filled, the
            // stroke color is left as it was.
            if (!filled) layer.StrokeColor = color.CGColor;
            layer.LineWidth = 3;
            layer.Path = path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddShadow(this UIView view, CoreGraphics.CGColor shadowColor, CoreGraphics.CGSize? offset = null, float radius = 1.0f, float shadowOpacity = 0.5f)
        {
            view.Layer.ShadowColor = shadowColor;
            view.Layer.ShadowOffset = (CoreGraphics.CGSize)(offset == null ? new CoreGraphics.CGSize(1, 1) : offset);
            view.Layer.ShadowRadius = radius;
            view.Layer.ShadowOpacity = shadowOpacity;
            // MasksToBounds is turned off so the shadow is not clipped, which also stops clipping
            // of any sublayers.
            view.Layer.MasksToBounds = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddShadow(this UIView view, CoreGraphics.CGColor color, ShadowLocation location)
        {
            const float shadowSize = 3.0f;
            CoreGraphics.CGRect shadowPath;
            switch (location)
            {
                case ShadowLocation.Top:
                    //shadow on top
                    shadowPath = new CoreGraphics.CGRect((double)-shadowSize / 2, -shadowSize / 2,
                        view.Frame.Size.Width + shadowSize, shadowSize);
                    break;

                default:
                    //shadow on bottom
                    shadowPath = new CoreGraphics.CGRect((double)-shadowSize / 2, view.Bounds.Height - shadowSize / 2,
                        view.Frame.Size.Width + shadowSize, shadowSize);
                    break;
            }

            view.Layer.ShadowColor = color;
            view.Layer.ShadowOffset = new CoreGraphics.CGSize(0.0f, 5.0f);
            view.Layer.ShadowRadius = 5f;
            view.Layer.ShadowOpacity = 0.8f;
            view.Layer.ShadowPath = UIBezierPath.FromRect(shadowPath).CGPath;
            view.Layer.MasksToBounds = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddUnderlineStyle(this UILabel view)
        {
            // Text must not be null, because both the string constructor and Text.Length need it.
            // The label's current font and text color are copied onto the whole range, and the
            // result replaces AttributedText.
            var attrStr = new NSMutableAttributedString(view.Text);
            var allRange = new NSRange(0, view.Text.Length);
            attrStr.BeginEditing();
            //Create custom font so Prisatix can properly UserAction font attribute selector
            //Unable to access font attribute on UILabel, not an accessorproperty in CS binding.
            attrStr.AddAttribute(
                UIStringAttributeKey.Font,
                UIFont.FromName(view.Font.Name, view.Font.PointSize),
                allRange
            );
            attrStr.AddAttribute(UIStringAttributeKey.UnderlineStyle, NSNumber.FromInt32((int)NSUnderlineStyle.Single), allRange);
            attrStr.AddAttribute(UIStringAttributeKey.ForegroundColor, view.TextColor, allRange);
            attrStr.EndEditing();
            view.AttributedText = attrStr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddUnderlineStyle(this UILabel view, string text, UIColor textColor)
        {
            // Sets only underline and color over the whole text; unlike the overload above, no
            // font attribute is added.
            var attrStr = new NSMutableAttributedString(text);
            var allRange = new NSRange(0, text.Length);
            attrStr.BeginEditing();
            attrStr.AddAttribute(UIStringAttributeKey.UnderlineStyle, NSNumber.FromInt32((int)NSUnderlineStyle.Single), allRange);
            attrStr.AddAttribute(UIStringAttributeKey.ForegroundColor, textColor, allRange);
            attrStr.EndEditing();
            view.AttributedText = attrStr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ToCircle(this UIView view)
        {
            // The width is truncated to an int before halving, so a width of 45 gives a radius of
            // 22. The result is a circle only when the view is square.
            view.AddRoundedCorners((int)view.Bounds.Size.Width / 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBorder(this UIView view, UIColor borderColor, float width = 1.0f)
        {
            // Uses the layer's own border rather than a named sublayer, so RemoveBorders does not
            // clear it.
            view.Layer.BorderColor = borderColor.CGColor;
            view.Layer.BorderWidth = width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RoundCorners(this UIView view)
        {
            view.Layer.CornerRadius = 10f;
        }

        /// <summary>
        /// Maps shadow settings written as blur and spread onto the layer. The radius is half the
        /// blur, so a blur of 8 gives 4. With a spread of 0 the path is cleared and the shadow
        /// follows the layer's content. Otherwise the bounds are inflated by -spread on every side,
        /// so a spread of 4 on a 100 × 50 layer gives a 92 × 42 shadow rect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyShadow(this CoreAnimation.CALayer layer, UIColor color, float alpha, NFloat xOffset, NFloat yOffset, int blur, NFloat spread)
        {
            layer.ShadowColor = color.CGColor;
            layer.ShadowOpacity = alpha;
            layer.ShadowOffset = new CoreGraphics.CGSize(xOffset, yOffset);
            layer.ShadowRadius = blur / 2.0f;
            if (spread == 0)
            {
                layer.ShadowPath = null;
            }
            else
            {
                NFloat dx = -spread;
                var rect = CoreGraphics.CGRect.Inflate(layer.Bounds, dx, dx);
                layer.ShadowPath = UIBezierPath.FromRect(rect).CGPath;
            }
        }
    }
}
