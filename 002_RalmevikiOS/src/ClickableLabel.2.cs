using System;
using Foundation;
using UIKit;

/// <summary>
/// A label that raises Clicked whenever a touch ends on it, with no check that the touch stayed
/// inside.
/// </summary>
public class ClickableLabel : UILabel
{
    public EventHandler Clicked;

    public override void TouchesBegan(NSSet touches, UIEvent evt)
    {
        base.TouchesBegan(touches, evt);
    }

    public override void TouchesEnded(NSSet touches, UIEvent evt)
    {
        base.TouchesEnded(touches, evt);
        // Trigger the Clicked event
        Clicked?.Invoke(this, EventArgs.Empty);
    }
}
