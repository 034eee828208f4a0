using System;
using Foundation;
using UIKit;

/// <summary>
/// A label that raises Clicked whenever a touch ends on it, with no check that the touch stayed
/// inside (raised at the end of TouchesEnded in ClickableLabel.cs).
/// </summary>
public partial class ClickableLabel : UILabel
{
    public EventHandler Clicked;

    public override void TouchesBegan(NSSet touches, UIEvent evt)
    {
        base.TouchesBegan(touches, evt);
    }
}
