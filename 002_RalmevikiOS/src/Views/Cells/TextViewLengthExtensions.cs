using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The text view helper the reminder cell calls.</summary>
    public static class TextViewLengthExtensions
    {
        /// <summary>Refuses an edit that would make the text longer than the given number of characters.</summary>
        public static void MaxLength(this UITextView textView, int maxLength)
        {
            textView.ShouldChangeText = (view, range, text) =>
                (view.Text?.Length ?? 0) - (int)range.Length + (text?.Length ?? 0) <= maxLength;
        }
    }
}
