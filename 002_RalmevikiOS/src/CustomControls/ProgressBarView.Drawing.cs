using CoreAnimation;
using CoreGraphics;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// The drawing ProgressBarView.cs calls: a gradient from
    /// the start to the end colour over the share of the width the percentage (0 to 1) gives.
    /// </summary>
    public partial class ProgressBarView
    {
        CAGradientLayer _progressLayer;

        void DrawProgress()
        {
            if (_progressLayer == null)
            {
                _progressLayer = new CAGradientLayer { StartPoint = new CGPoint(0, 0.5), EndPoint = new CGPoint(1, 0.5) };
                Layer.AddSublayer(_progressLayer);
            }
            var share = double.IsNaN(_percentage) ? 0 : System.Math.Clamp(_percentage, 0, 1);
            _progressLayer.Frame = new CGRect(0, 0, Bounds.Width * share, Bounds.Height);
            _progressLayer.Colors = new[] { _gradientColorStart.ToNativeColor().CGColor, _gradientColorEnd.ToNativeColor().CGColor };
        }
    }
}
