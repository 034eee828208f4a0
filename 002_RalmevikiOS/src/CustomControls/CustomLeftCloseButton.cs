using System;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// The close (X) button a modal checkout screen puts on the left of its navigation bar; a tap
    /// runs the action the screen hands in.
    /// </summary>
    public class CustomLeftCloseButton : UIBarButtonItem
    {
        public CustomLeftCloseButton(Action onTapped)
            : base(UIImage.FromBundle("ChevronLarge-Close"), UIBarButtonItemStyle.Plain, (sender, e) => onTapped?.Invoke())
        {
        }
    }
}
