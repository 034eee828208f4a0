using UIKit;

namespace Ralmevik.iOS.Views.Cells;

public partial class OrderSummaryTermsAndConditionsTableViewCell
{
    /// <summary>The terms text: read-only, in the app's regular 14 pt font.</summary>
    private void ApplyStyles(UITextView textView)
    {
        textView.Editable = false;
        textView.Font = FontHelper.SystemRegularFontWithSize(14);
    }
}
