/*
 * A label that shows a fixed sentence containing an email address. It raises EmailTapped only when
 * a touch lands on the address's laid-out glyphs. The hit test rebuilds the label's text layout
 * with TextKit and shifts it to match the label's vertical centering, and both the tap recognizer
 * and TouchesEnded run it. Draw adds a white line near the bottom edge.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;

public partial class ClickableLabel : UILabel
{
    private string email;
    private Action<string> emailTapped;


    /// <summary>
    /// Write-only: the address is kept for the hit test and placed inside the displayed sentence.
    /// </summary>
    public string Email
    {
        set
        {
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
        // Existing recognizers are removed so the one added below is the only tap recognizer,
        // which OnTapped looks up to get the tap location.
        foreach (var recognizer in GestureRecognizers ?? [])
        RemoveGestureRecognizer(recognizer);

       this.AddGestureRecognizer(new UITapGestureRecognizer(OnTapped));
    }

    private void OnTapped()
    {
        // Locates the tap through the tap recognizer attached to this label.
        var tapLocation = GestureRecognizers?.OfType<UITapGestureRecognizer>().FirstOrDefault()?.LocationInView(this);
        if (tapLocation != null && email != null)
        {
            var emailRange = Text.IndexOf(email, StringComparison.Ordinal);
            // Checks whether the tap falls on the laid-out address.
            if (emailRange != -1 && EmailRectContains(tapLocation.Value, emailRange))
            {
                // Trigger the event
                emailTapped?.Invoke(email);
            }
        }

        // Trigger the Clicked event
        Clicked?.Invoke(this, EventArgs.Empty);
    }
    private bool EmailRectContains(CoreGraphics.CGPoint point, int emailRange)
    {
        var storage = new NSTextStorage();
        storage.SetString(AttributedText);
        var layout = new NSLayoutManager();
        storage.AddLayoutManager(layout);
        // The container mirrors the label's size, line limit and break mode with zero padding, so
        // glyph positions match what UILabel draws. A Lines value of 0 means no limit in both.
        var container = new NSTextContainer(Bounds.Size) { LineFragmentPadding = 0, MaximumNumberOfLines = (nuint)Lines, LineBreakMode = LineBreakMode };
        layout.AddTextContainer(container);
        var used = layout.GetUsedRect(container);
        var glyphRange = layout.GetGlyphRange(new NSRange(emailRange, email.Length), out _);
        var emailRect = layout.GetBoundingRect(glyphRange, container);
        // The label centers its text vertically, so the box moves down by half the spare height
        // minus the used rect's offset. For example, bounds 60 high with used height 40 at Y 0
        // shift it down by 10.
        emailRect.Y += (Bounds.Height - used.Height) / 2 - used.Y;
        return emailRect.Contains(point);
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

        if (email != null && Text.Contains(email))
        {
            var emailRange = Text.IndexOf(email, StringComparison.Ordinal);
            if (emailRange != -1 && EmailRectContains(point, emailRange))
            {
                // Trigger the event
                emailTapped?.Invoke(email);
            }
        }
    }
}
