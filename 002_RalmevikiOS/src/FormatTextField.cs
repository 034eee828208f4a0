/*
 * A text field that reformats its text whenever its focus state changes. The exported editing
 * callbacks set IsFocused, which raises IsFocusedChanged. Both constructors attach HandleFormat to
 * that event, and it rewrites Text according to the Format string. A field without a format keeps
 * its text unchanged.
 */
using System;
using System.Windows.Input;
using Foundation;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.iOS.DataSources;
using UIKit;

namespace Ralmevik.iOS;

[Register("FormatTextField")]
public partial class FormatTextField : UITextField, IUITextFieldDelegate
{
    public event EventHandler IsFocusedChanged;

    private string format;
    private ICommand receivedFocus;


    private int _maxLength;
    private bool _isFocused;

    public Func<UITableView> GetTableView;

    public string Format { set => format = value; }

    public bool HasFormat => !string.IsNullOrWhiteSpace(format);

    public ICommand ReceivedFocus { set => receivedFocus = value; }

    public int MaxLength { set => _maxLength = value; }

    public bool IsFocused
    {
        set
        {
            _isFocused = value;
            IsFocusedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public FormatTextField()
    {
        Setup();
    }

    public FormatTextField(IntPtr handle)
        : base(handle)
    {
        Setup();
    }

    private void Setup()
    {
        // This is assigned with = rather than +=, so HandleFormat replaces any handler already
        // attached; later subscribers add to it.
        IsFocusedChanged = HandleFormat;
    }

    private void HandleFormat(object? sender, EventArgs e)
    {
        // Only a field with a format passes this guard, so a field without one leaves the text
        // unchanged.
        if (!HasFormat)
        {
            return;
        }

        // The format is tested as decimal, phone, date-time, then integer, and the first match
        // picks the conversion. Only the date-time conversion receives the format itself. A format
        // matching none leaves Text as it is.
        var formatted = format.IsDecimal() ? Text.ToDecimalFormat() :
                format.IsPhoneFormat() ? Text.ToPhoneFormat() :
                format.IsDateTimeFormat() ? Text.ToDateTimeFormat(format) :
                format.IsInteger() ? Text.ToIntegerFormat() : Text;
        
        Text = formatted;
    }

    private void ResetCursor(UITextField textField, nint position)
    {
        // The position is clamped to the text bounds, then capped at the max length: text of
        // length 5, position 9 and max 3 give 3. An unset max length of 0 puts the cursor at the
        // start.
        var newPosition = (nint)Math.Max(Math.Min(textField.Text.Length, position), 0);

        var newCursorPosition = textField.GetPosition(textField.BeginningOfDocument, (nint)(Math.Min(_maxLength, newPosition)));

        textField.SelectedTextRange = textField.GetTextRange(newCursorPosition, newCursorPosition);

        // fix for cursor menu blinking
        textField.BecomeFirstResponder();
    }

    [Export("textFieldDidBeginEditing:")]
    public void EditingStarted(UITextField textField)
    {
        IsFocused = true;
    }

    [Export("textFieldDidEndEditing:")]
    public void EditingEnded(UITextField textField)
    {
        IsFocused = false;
    }

    public void ToggleSecureEntry(bool isSecure)
    {
        SecureTextEntry = isSecure;
    }

    private void ReleaseDesignerOutlets()
    {
    }
}
