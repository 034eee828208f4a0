/*
 * Static Canvas drawing helpers used by custom views: text labels, filled rectangles, ovals,
 * diamonds and circles, Bezier and straight lines, vertical gradients, and a menu badge. Each call
 * builds its own Paint and Path, draws once and disposes the paint, so no state is shared between
 * calls. The methods that move or clip the canvas wrap that in Save and Restore, leaving the
 * caller's canvas state as it found it.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using IAlignment = Android.Text.Layout.Alignment;
using Ralmevik.Droid.CustomViews;

namespace Ralmevik.Droid.Tools
{
    public static class DrawHelper
    {
        private const float DIAMOND_SCALE_FACTOR = 1.2f;

        /// <summary>
        /// Draws wrapped text inside textRect. The rectangle's width sets the wrap width, and the
        /// text is centred vertically within the rectangle.
        /// </summary>
        public static void DrawLabel(Context context,
                                     Canvas canvas,
                                     RectF textRect,
                                     string text,
                                     int textSize,
                                     float alpha,
                                     Android.Graphics.Color textColor,
                                     IAlignment alignment,
                                     Typeface typeface = null,
                                     bool isBold = false)
        {
            using (TextPaint paint = new())
            {
                // An explicit typeface takes priority and isBold is ignored then. Without one,
                // isBold selects bold default.
                if (typeface != null)
                {
                    paint.SetTypeface(typeface);
                }
                else if (isBold)
                {
                    paint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));
                }
                paint.Color = textColor;
                paint.AntiAlias = true;
                // Alpha maps from 0 to 1 onto Paint's 0 to 255 range, e.g. 0.5 gives 127.
                paint.Alpha = (int)(255 * alpha);
                // textSize is in sp, so it follows the user's font scale once converted to pixels.
                paint.TextSize = textSize.ConvertToPx(context, ComplexUnitType.Sp);

                StaticLayout staticLayout =
                               new(text, paint, (int)textRect.Width(), alignment, 1, 0, false);

                canvas.Save();
                // Clipping happens before translating, so the clip stays in the caller's
                // coordinates and text that does not fit is cut off at the rectangle.
                canvas.ClipRect(textRect);
                // Centres the laid-out block vertically, e.g. a rect 100 high with a 40-high
                // layout starts 30 below the top.
                canvas.Translate(textRect.Left, textRect.Top + ((textRect.Height() - staticLayout.Height) / 2));
                staticLayout.Draw(canvas);
                canvas.Restore();
            }
        }

        public static void DrawRectFill(Canvas canvas, RectF rect, Android.Graphics.Color fillColor)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            Path path = new();
            path.AddRect(rect, Path.Direction.Cw);

            paint.SetStyle(Paint.Style.Fill);
            paint.Color = fillColor;
            canvas.DrawPath(path, paint);
        }

        public static void DrawCircleFillWithShadow(Canvas canvas,
                                                    float x,
                                                    float y,
                                                    float radius,
                                                    Android.Graphics.Color fillColor,
                                                    View v)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            paint.AntiAlias = true;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = fillColor;
            // Switches the view to a software layer so the shadow layer set on the paint is
            // rendered for the circle. This changes the view's layer type from then on.
            v.SetLayerType(LayerType.Software, paint);
            // Shadow blur is a fifth of the radius with no offset, e.g. radius 50 gives a blur of
            // 10 centred under the circle.
            paint.SetShadowLayer(radius / 5, 0, 0, Android.Graphics.Color.LightGray);
            canvas.DrawCircle(x, y, radius, paint);
        }

        public static void DrawOvalFill(Canvas canvas, RectF rect, Android.Graphics.Color fillColor)
        {
            using Paint paint = new(PaintFlags.AntiAlias);

            Path path = new();
            path.AddOval(rect, Path.Direction.Cw);

            paint.AntiAlias = true;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = fillColor;
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// The rect passed in is enlarged in place by 10% of its size on each side, e.g. 100 wide
        /// becomes 120, so the caller's RectF is changed.
        /// </summary>
        public static void DrawDiamondFill(Canvas canvas, RectF rect, Android.Graphics.Color fillColor)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            rect.Right += (rect.Width() * (DIAMOND_SCALE_FACTOR - 1) / 2);
            rect.Left -= (rect.Width() * (DIAMOND_SCALE_FACTOR - 1) / 2);
            rect.Top -= (rect.Height() * (DIAMOND_SCALE_FACTOR - 1) / 2);
            rect.Bottom += (rect.Height() * (DIAMOND_SCALE_FACTOR - 1) / 2);

            Stack<Matrix> matrix = new();
            matrix.Push(new Matrix());

            canvas.Save();
            // The origin moves to the left edge at half the width below the top. For a square rect
            // that point is the middle of the left side, where the diamond's left corner sits.
            canvas.Translate(rect.Left, rect.Top + (rect.Width() / 2));
            matrix.Peek().PostTranslate(rect.Left, rect.Top + (rect.Width() / 2));
            canvas.Rotate(-45);
            matrix.Peek().PostRotate(-45);
            Path path = new();
            // A square rotated 45 degrees with side width/1.414 has a diagonal equal to the width.
            // For example, 120 gives a side of about 84.9 and a diamond 120 across.
            path.AddRect(new RectF(0, 0, rect.Width() / 1.414f, rect.Height() / 1.414f), Path.Direction.Cw);

            paint.SetStyle(Paint.Style.Fill);
            paint.Color = fillColor;
            canvas.DrawPath(path, paint);
            canvas.Restore();
        }

        public static void DrawBezierPath(Canvas canvas,
                                          PointF startPoint,
                                          PointF controlPoint1,
                                          PointF controlPoint2,
                                          PointF endPoint,
                                          Android.Graphics.Color lineColor,
                                          float strokeWidth)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            Path path = new();

            paint.Color = lineColor;
            paint.StrokeWidth = strokeWidth;
            // The miter limit of 10 only affects corners, and this path has just one curve
            // segment.
            paint.StrokeMiter = 10;
            paint.SetStyle(Paint.Style.Stroke);
            path.MoveTo(startPoint.X, startPoint.Y);
            path.CubicTo(controlPoint1.X, controlPoint1.Y, controlPoint2.X, controlPoint2.Y, endPoint.X, endPoint.Y);

            canvas.DrawPath(path, paint);
        }

        public static void DrawGradientRect(Canvas canvas, RectF rect, int[] colors, float[] locations, bool isVertical)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            using LinearGradient linearGradient = new(rect.Left, rect.Top, rect.Left, rect.Bottom, colors, locations, Shader.TileMode.Clamp);
            Path gradientPath = new();
            gradientPath.AddRect(rect, Path.Direction.Cw);

            paint.SetStyle(Paint.Style.Fill);
            paint.SetShader(linearGradient);
            canvas.DrawPath(gradientPath, paint);
        }

        /// <summary>
        /// Method to draw a line from startPoint to endPoint
        /// </summary>
        /// <param name="canvas">canvas</param>
        /// <param name="startPoint">start point</param>
        /// <param name="endPoint">end point</param>
        /// <param name="strokeWidth">line width</param>
        /// <param name="lineColor">line color</param>
        /// <param name="isDashed">is dashed</param>
        public static void DrawLine(Canvas canvas,
                                    PointF startPoint,
                                    PointF endPoint,
                                    float strokeWidth,
                                    Android.Graphics.Color lineColor,
                                    bool isDashed)
        {
            using Paint paint = new(PaintFlags.AntiAlias);
            Path path = new();

            paint.Color = lineColor;
            paint.StrokeWidth = strokeWidth;
            paint.StrokeMiter = 10;
            paint.SetStyle(Paint.Style.Stroke);
            if (isDashed)
            {
                // Dashes of 5 px drawn and 5 px skipped, starting with a drawn dash.
                paint.SetPathEffect(new DashPathEffect(new float[] { 5, 5 }, 0));
            }
            path.MoveTo(startPoint.X, startPoint.Y);
            path.LineTo(endPoint.X, endPoint.Y);

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// A null drawable is ignored. The drawable is mutated first so the badge change does not
        /// spread to other drawables sharing the same resource state. The badge then replaces the
        /// layer with id ic_badge.
        /// </summary>
        public static void SetBadge(this LayerDrawable cartMenu, Context context, int badgeCount)
        {
            if (cartMenu == null)
            {
                return;
            }

            BadgeDrawable badge = new(context);
            badge.setCount(badgeCount.ToString());
            cartMenu.Mutate();
            _ = cartMenu.SetDrawableByLayerId(Resource.Id.ic_badge, badge);
        }
    }
}
