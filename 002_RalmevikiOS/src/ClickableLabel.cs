using System;
using Foundation;
using UIKit;

public partial class ClickableLabel : UILabel
{
    private string email;
    private Action<string> emailTapped;


    public string Email
    {
        set
        {
            // Setting Email replaces the whole label text; the address sits at the end of the
            // fixed sentence.
            var fullText = $"Have additional questions? Please don't hesitate to reach out via email at {value}.";
            email = value;
            Text = fullText;
        }
    }

    public event Action<string> EmailTapped
    {
        add => emailTapped += value;
        remove => emailTapped -= value;
    }
    public ClickableLabel() : base()
    {
        UserInteractionEnabled = true;
        // Clears existing recognizers so only the tap recognizer added below remains.
        foreach (var recognizer in GestureRecognizers ?? [])
        RemoveGestureRecognizer(recognizer);

       this.AddGestureRecognizer(new UITapGestureRecognizer(OnTapped));
    }

    private void OnTapped()
    {
        // This only finds a location when the first subscriber's target is a gesture recognizer;
        // otherwise tapLocation is null and nothing fires.
        var tapLocation = (emailTapped?.Target as UIGestureRecognizer)?.LocationInView(this);
        if (tapLocation != null && email != null)
        {
            var emailRange = Text.IndexOf(email, StringComparison.Ordinal);
            // Compares a point X coordinate with a character index, so the two are in different
            // units.
            if (emailRange != -1 && tapLocation.Value.X >= emailRange && tapLocation.Value.X <= emailRange + email.Length)
            {
                // Trigger the event
                emailTapped?.Invoke(email);
            }
        }

        // Trigger the Clicked event
        Clicked?.Invoke(this, EventArgs.Empty);
    }
    public override void Draw(CoreGraphics.CGRect rect)
    {
        base.Draw(rect);

        // Add underline
        var lineRect = new CoreGraphics.CGRect(rect.X, rect.Y + rect.Height - 8, rect.Width, 1);
        var path = UIBezierPath.FromRect(lineRect);
        UIColor.White.SetStroke();
        path.Stroke();
    }
    public override void TouchesEnded(NSSet touches, UIEvent evt)
    {
        base.TouchesEnded(touches, evt);
        var touch = touches.AnyObject as UITouch;

        var point = touch.LocationInView(this);

        // Both OnTapped and this override can fire for the same tap, so subscribers may get the
        // event twice.
        if (email != null && Text.Contains(email))
        {
            var emailRange = Text.IndexOf(email, StringComparison.Ordinal);
            if (emailRange != -1 && point.X >= emailRange && point.X <= emailRange + email.Length)
            {
                // Trigger the event
                emailTapped?.Invoke(email);
            }
        }
    }
}
