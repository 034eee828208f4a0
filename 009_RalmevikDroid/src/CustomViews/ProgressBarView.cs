/*
 * A horizontal bar that fills a rounded track from the left in proportion to Percentage, painting
 * the filled part with a left-to-right gradient. Changing Percentage or BackgroundProgressColor,
 * or a change of size, invalidates the view. New gradient colours appear only on the next redraw
 * caused by something else.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using module = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Droid.CustomViews
{
    public class ProgressBarView : View
    {
        double _percentage;
        public double Percentage
        {
            get => _percentage;
            set
            {
                // NaN is ignored and the previous value kept; other values are not clamped.
                if (!double.IsNaN(value))
                {
                    _percentage = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When false, no track is drawn behind the fill.
        /// </summary>
        public bool BackgroundEnabled { get; set; } = true;

        System.Drawing.Color _backgroundProgressColor;
        public System.Drawing.Color BackgroundProgressColor
        {
            get => _backgroundProgressColor;
            set
            {
                _backgroundProgressColor = value;
                Invalidate();
            }
        }

        System.Drawing.Color _gradientColorStart = module.Colors.White;
        public System.Drawing.Color GradientColorStart
        {
            get => _gradientColorStart;
            set { _gradientColorStart = value; }
        }
        System.Drawing.Color _gradientColorEnd = module.Colors.White;
        public System.Drawing.Color GradientColorEnd
        {
            get => _gradientColorEnd;
            set { _gradientColorEnd = value; }
        }

        public ProgressBarView(Context context) : base(context)
        {
            SetUp();
        }

        protected ProgressBarView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            SetUp();
        }

        public ProgressBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetUp();
        }

        public ProgressBarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            SetUp();
        }

        void SetUp()
        {

        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var barHeight = Height;
            // Always 0, because barHeight equals Height.
            var barOffsetY = (Height - barHeight) / 2f;

            Paint background_paint = new Paint(PaintFlags.AntiAlias);
            background_paint.SetStyle(Paint.Style.Fill);
            background_paint.Color = BackgroundProgressColor.ToNativeColor();

            if (BackgroundEnabled)
            {
                var backgroundPath = new Path();
                var innerBounds = new RectF(0, barOffsetY, Width, barOffsetY + barHeight);
                // Radii of half the height round both ends into semicircles.
                backgroundPath.AddRoundRect(innerBounds, barHeight / 2f, barHeight / 2f, Path.Direction.Cw);
                canvas.DrawPath(backgroundPath, background_paint);
            }

            // Once the shader below is set, the fill's colour comes from the gradient, and this
            // colour contributes only its alpha.
            background_paint.Color = new Color(0, 83, 159, 255);
            // The gradient spans the full width rather than only the filled part, so a bar at 0.25
            // shows just the first quarter of the colour ramp.
            LinearGradient linearGradient = new LinearGradient(0, 0, Width, 0, GradientColorStart.ToNativeColor(), GradientColorEnd.ToNativeColor(), Shader.TileMode.Clamp);

            // Percentage is a fraction of the width: 0.25 on a 400 px view fills 100 px, and a
            // value above 1 extends past the right edge.
            var oval = new RectF(0, barOffsetY, Width * (float)Percentage, barOffsetY + barHeight);
            background_paint.SetShader(linearGradient);

            var innerPath = new Path();
            innerPath.AddRoundRect(oval, barHeight / 2f, barHeight / 2f, Path.Direction.Cw);
            canvas.DrawPath(innerPath, background_paint);
        }
    }
}
