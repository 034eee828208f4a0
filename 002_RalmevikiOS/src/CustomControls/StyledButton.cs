/*
 * RoundedCornerButton variant that keeps the base's 20-point corner radius but reports a 40-point
 * height instead of 38. Every constructor forwards to the matching base one.
 */
namespace Ralmevik.iOS.CustomControls
{
    using Foundation;
    using UIKit;

    [Register("StyledButton")]
    public class StyledButton : RoundedCornerButton
    {
        protected override int CornerRadius { get { return 20; } }
        protected override float Height { get { return 40f; } }

        public StyledButton() : base() { }
        public StyledButton(UIButtonType type) : base(type) { }
        public StyledButton(NSCoder coder) : base(coder) { }
        public StyledButton(CoreGraphics.CGRect frame) : base(frame) { }
        public StyledButton(NSObjectFlag t) : base(t) { }
        public StyledButton(System.IntPtr handle) : base(handle) { }
    }
}
