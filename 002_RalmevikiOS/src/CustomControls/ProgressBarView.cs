/*
 * Draws a progress bar whose look depends on two gradient colours and a percentage. Each
 * write-only setter stores its value and calls DrawProgress at once, and LayoutSubviews calls it
 * again after every layout pass so the drawing follows size changes. AwakeFromNib runs for
 * instances loaded from a nib or storyboard and gives the layer a soft grey drop shadow with
 * square corners.
 */
using CoreAnimation;
using CoreGraphics;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using System.ComponentModel;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    [DesignTimeVisible(true), Register("ProgressBarView")]
    public partial class ProgressBarView : MvxView
    {
        private System.Drawing.Color _gradientColorStart;
        public System.Drawing.Color GradientColorStart
        {
            set { _gradientColorStart = value; DrawProgress(); }
        }

        private System.Drawing.Color _gradientColorEnd;
        public System.Drawing.Color GradientColorEnd
        {
            set { _gradientColorEnd = value; DrawProgress(); }
        }

        private double _percentage;
        public double Percentage
        {
            set { _percentage = value; DrawProgress(); }
        }

        public ProgressBarView()
        {
        }

        public ProgressBarView(IntPtr handle) : base(handle)
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // The grey is 153/255 = 0.6 on each channel. The CGColor copy constructor replaces the
            // 0.8 alpha (20/25) with 0.6.
            base.Layer.ShadowColor = new CGColor(UIColor.FromRGBA(153f / 255f, 153f / 255f, 153f / 255f, 20f / 25f).CGColor, 0.6f);
            base.Layer.ShadowOffset = new CGSize(1, 1);
            base.Layer.ShadowRadius = 4;
            base.Layer.ShadowOpacity = 1;
            base.Layer.CornerRadius = 0;
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            DrawProgress();

        }
    }
}
