/*
 * Layer-based styling helpers for views, buttons and switches: corner masks, a mirrored
 * image-and-title button layout and gradient pill backgrounds. The masks and gradients are sized
 * from the view's Bounds at the time of the call, so they fit only the layout in place then and do
 * not follow later size changes.
 */
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using CoreAnimation;
using CoreFoundation;
using Foundation;
using Humanizer;
using Ralmevik.Core;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.CustomControls.StoreSearch;
using Ralmevik.iOS.CustomControls.TrendComparison;
using Ralmevik.iOS.Services;
using Ralmevik.SAL.Abstract;
using Ralmevik.SAL.SAL;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using UIKit;
using WebKit;
using Ralmevik.Core.Constants;

namespace Ralmevik.iOS.Tools.Extensions
{
    public static partial class UIKitExtensions
    {
        /// <summary>
        /// Replaces any existing Layer.Mask with a mask that rounds all four corners with a
        /// 16-point radius.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddRoundedCorners(this UIView view)
        {
            CoreAnimation.CAShapeLayer roundingLayer = new CoreAnimation.CAShapeLayer
            {
                Path = UIBezierPath.FromRoundedRect(view.Bounds, UIRectCorner.AllCorners, new CoreGraphics.CGSize(16, 16)).CGPath
            };

            view.Layer.Mask = roundingLayer;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddRoundedCorners(this UIView view, int radius)
        {
            CoreAnimation.CAShapeLayer roundingLayer = new CoreAnimation.CAShapeLayer
            {
                Path = UIBezierPath.FromRoundedRect(view.Bounds, UIRectCorner.AllCorners, new CoreGraphics.CGSize(radius, radius)).CGPath
            };

            view.Layer.Mask = roundingLayer;
        }
        
        /// <summary>
        /// Mirrors the whole button, then mirrors the title again so its text reads normally while
        /// the image changes side. With both image and title present, the insets stack the image
        /// above the title. For example, with a 24-point image and spacing 8, the content top inset
        /// is -(24 + 8) = -32 and the title bottom inset is -(24 + 8 + 32) = -64. Insets are read
        /// from the current frames, so the button must already be laid out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FlipImage(this UIButton button, int spacing = 8)
        {
            // Only apply image with title button
            if (button.ImageView.Image != null && button.TitleLabel.Text != null)
            {
                // Flip the image left <---> right
                button.Transform = CoreGraphics.CGAffineTransform.MakeScale(-1, 1);
                button.TitleLabel.Transform = CoreGraphics.CGAffineTransform.MakeScale(-1, 1);

                // Negative the spacing
                var totalHeight = button.ImageView.Frame.Size.Height
                    + spacing
                    + button.TitleLabel.Frame.Size.Height;

                button.ContentEdgeInsets = new UIEdgeInsets(
                  -(totalHeight - button.TitleLabel.Frame.Size.Height),
                  0.0f,
                  0.0f,
                  -button.TitleLabel.Frame.Size.Width);


                button.TitleEdgeInsets = new UIEdgeInsets(
                 0.0f,
                 -button.ImageView.Frame.Size.Width,
                 -(button.ImageView.Frame.Size.Height + spacing + 32),
                 0.0f);
            }
            else
            {
                // Without an image or title, the same double mirroring applies, with zero content
                // insets and left-aligned content.
                button.Transform = CoreGraphics.CGAffineTransform.MakeScale(-1, 1);
                button.TitleLabel.Transform = CoreGraphics.CGAffineTransform.MakeScale(-1, 1);
                button.ContentEdgeInsets = new UIEdgeInsets(0f, 0f, 0f, 0f);
                button.ContentMode = UIViewContentMode.Left;
            }
        }
                
        /// <summary>
        /// Builds a left-to-right gradient from start to end, 50 points tall with a corner radius
        /// of 25 (50 / 2 in integer arithmetic). The outlined style draws onto the superview when
        /// there is one and otherwise masks the button itself. The filled style inserts a named
        /// gradient layer into the button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBackgroundColorForState(this UIButton button, UIColor start, UIColor end,
                UIControlState state, bool isOutlinedButton = false)
        {
            CAGradientLayer gradLayer = new CAGradientLayer();
            var layerFrame = button.Bounds;
            layerFrame.Height = 50;
            gradLayer.Frame = layerFrame;
            gradLayer.Colors = new[] { start.CGColor, end.CGColor };
            gradLayer.StartPoint = new CoreGraphics.CGPoint(0, 0.5);
            gradLayer.EndPoint = new CoreGraphics.CGPoint(1, 0.5);
            gradLayer.CornerRadius = 50 / 2;

            button.TitleLabel.LineBreakMode = UILineBreakMode.TailTruncation;
            button.TitleLabel.TextAlignment = UITextAlignment.Center;

            if (isOutlinedButton == true)
            {
                if (button.Superview is not null)
                {
                    button.Superview.BackgroundColor = UIColor.Clear;
                    // In the outlined style the gradient spans the superview's width, and its
                    // corner radius becomes half that width.
                    layerFrame.Width = button.Superview.Bounds.Width;
                    gradLayer.Frame = layerFrame;
                    gradLayer.CornerRadius = gradLayer.Frame.Width / 2;
                    button.Superview.Layer.AddSublayer(gradLayer);
                    button.BackgroundColor = start.GetNonTransparentColorRGB();
                    var backgroundLayer = new CAShapeLayer
                    {
                        Frame = layerFrame,
                        Path = UIBezierPath.FromRoundedRect(button.Superview.Bounds, 50 / 2).CGPath,
                        FillColor = start.CGColor,
                        StrokeColor = UIColor.White.CGColor,
                        LineWidth = 5
                    };

                    // Clear fill with a 5-point stroke: as the gradient's mask, it leaves the
                    // gradient visible only along the outline.
                    var shape = new CAShapeLayer
                    {
                        Frame = layerFrame,
                        Path = UIBezierPath.FromRoundedRect(button.Superview.Bounds, 50 / 2).CGPath,
                        FillColor = UIColor.Clear.CGColor,
                        StrokeColor = UIColor.White.CGColor,
                        LineWidth = 5
                    };

                    gradLayer.Mask = shape;

                    // Added after the gradient layer, so the filled background layer sits above it
                    // in the superview's layer.
                    button.Superview.Layer.AddSublayer(backgroundLayer);
                }
                else
                {   
                    // Without a superview the button is resized to the 50-point-tall frame, and
                    // the gradient's alpha becomes its mask.
                    button.Frame = layerFrame;
                    button.Layer.Mask = gradLayer;
                }

                button.BackgroundColor = GetNonTransparentColorRGB(start);
                button.Layer.CornerRadius = gradLayer.Frame.Width / 2;

                if (button.ImageView != null)
                {
                    button.TintColor = GetNonTransparentColorRGB(start);
                }
                else
                {
                    button.SetTitleColor(GetNonTransparentColorRGB(start), UIControlState.Normal);
                }
            }
            else
            {
                // The new layer goes beneath the first sublayer named ButtonLayerName. If there is
                // none, the sibling is a fresh layer that is not in the button's tree. Earlier
                // named layers are not removed, so each call adds one more.
                var existingBackgroundLayer =
                            button.Layer.Sublayers?.FirstOrDefault(x => x.Name == Constants.Layer.ButtonLayerName)
                            ?? new CAGradientLayer();
                gradLayer.Name = Constants.Layer.ButtonLayerName;
                button.Layer.InsertSublayerBelow(gradLayer, existingBackgroundLayer);
            }
        }
        
        /// <summary>
        /// The same filled-style insertion as above, with both gradient stops set to one color,
        /// which gives a solid pill.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBackgroundColorForState(this UIButton button, UIColor color, UIControlState state)
        {
            CAGradientLayer gradLayer = new CAGradientLayer();
            var layerFrame = button.Bounds;
            layerFrame.Height = 50;
            gradLayer.Frame = layerFrame;
            gradLayer.Colors = new[] { color.CGColor, color.CGColor };
            gradLayer.StartPoint = new CoreGraphics.CGPoint(0, 0.5);
            gradLayer.EndPoint = new CoreGraphics.CGPoint(1, 0.5);
            gradLayer.CornerRadius = 50 / 2;

            button.TitleLabel.LineBreakMode = UILineBreakMode.TailTruncation;
            button.TitleLabel.TextAlignment = UITextAlignment.Center;
            
            var existingBackgroundLayer =
                button.Layer.Sublayers?.FirstOrDefault(x => x.Name == Constants.Layer.ButtonLayerName)
                ?? new CAGradientLayer();
            gradLayer.Name = Constants.Layer.ButtonLayerName;
            button.Layer.InsertSublayerBelow(gradLayer, existingBackgroundLayer);
        }
        
        /// <summary>
        /// Like AddRoundedCorners, this replaces Layer.Mask, but rounds only the two bottom
        /// corners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RoundBottomCornersWithRadius(this UIView view, int radius)
        {
            CoreAnimation.CAShapeLayer roundingLayer = new CoreAnimation.CAShapeLayer
            {
                Path = UIBezierPath.FromRoundedRect(
                            view.Bounds,
                            UIRectCorner.BottomLeft | UIRectCorner.BottomRight,
                            new CoreGraphics.CGSize(radius, radius)
                       ).CGPath
            };

            view.Layer.Mask = roundingLayer;
        }
        
        /// <summary>
        /// Rounds only the two top corners, again replacing Layer.Mask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RoundTopCornersWithRadius(this UIView view, int radius)
        {
            CoreAnimation.CAShapeLayer roundingLayer = new CoreAnimation.CAShapeLayer
            {
                Path = UIBezierPath.FromRoundedRect(
                            view.Bounds,
                            UIRectCorner.TopLeft | UIRectCorner.TopRight,
                            new CoreGraphics.CGSize(radius, radius)
                    ).CGPath
            };

            view.Layer.Mask = roundingLayer;
        }
        
        /// <summary>
        /// Uses one color for both TintColor and OnTintColor, so the track color is the same in
        /// both states, and keeps the thumb white.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SwitchOffTint(this UISwitch view, UIColor color)
        {
            view.TintColor = color;
            view.OnTintColor = color;
            view.OnImage = UIImage.GetSystemImage("circle");
            view.ThumbTintColor = UIColor.White;
        }
    }
}
