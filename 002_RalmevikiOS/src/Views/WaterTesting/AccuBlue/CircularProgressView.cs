// The ring the Waterlink progress screen shows a running test's progress in
// (the type of its outlet).
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue
{
    /// <summary>
    /// A view showing a progress ring; ProgressPercent runs from 0 to 100.
    /// </summary>
    [Register(nameof(CircularProgressView))]
    public class CircularProgressView : UIView
    {
        private double _progressPercent;

        public CircularProgressView() { }
        public CircularProgressView(System.IntPtr handle) : base(handle) { }

        public double ProgressPercent
        {
            get => _progressPercent;
            set
            {
                _progressPercent = System.Math.Clamp(value, 0, 100);
                SetNeedsDisplay();
            }
        }
    }
}
