/*
 * Variant of RoundedCornerButton with a 17-point corner radius and a 34-point height. StyleAs
 * picks up the radius when Style is set. Each constructor only passes its argument on to the
 * matching base constructor, which runs SetupButton.
 */
namespace Ralmevik.iOS.CustomControls
{
    using Foundation;
    using UIKit;

    [Register("SmallRoundedCornerButton")]
    public class SmallRoundedCornerButton : RoundedCornerButton
    {
        protected override int CornerRadius { get { return 17; } }
        protected override float Height { get { return 34f; } }

        public SmallRoundedCornerButton() : base() { }
        public SmallRoundedCornerButton(UIButtonType type) : base(type) { }
        public SmallRoundedCornerButton(NSCoder coder) : base(coder) { }
        public SmallRoundedCornerButton(CoreGraphics.CGRect frame) : base(frame) { }
        public SmallRoundedCornerButton(NSObjectFlag t) : base(t) { }
        public SmallRoundedCornerButton(System.IntPtr handle) : base(handle) { }
    }
}
