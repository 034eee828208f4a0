/*
 * Keeps a text field within a regex and, optionally, upper case. Each edit that fails is reverted
 * to the last text that passed, and when editing ends the completion command runs with the
 * corrected text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Ralmevik.iOS;

/// <summary>
/// A field held to a pattern (an edit that breaks it is undone), optionally in upper case, whose
/// command runs with the finished text when editing ends.
/// </summary>
public partial class FormatTextField
{
    private string _valuePattern;
    private bool _upperCaseCharactersOnly;
    private string _lastValidText;
    private bool _patternHooked;

    public ICommand SelectedCommandCompleteEdit { get; set; }

    public string ValuePattern
    {
        set
        {
            _valuePattern = value;
            HookPattern();
        }
    }

    public bool UpperCaseCharactersOnly
    {
        set
        {
            _upperCaseCharactersOnly = value;
            HookPattern();
        }
    }

    private void HookPattern()
    {
        // Both setters call this method; the flag keeps the handlers from being attached a second
        // time.
        if (_patternHooked)
            return;
        _patternHooked = true;
        _lastValidText = Text;
        EditingChanged += (s, e) => HoldToPattern();
        Ended += (s, e) =>
        {
            HoldToPattern();
            if (SelectedCommandCompleteEdit?.CanExecute(Text) == true)
                SelectedCommandCompleteEdit.Execute(Text);
        };
    }

    private void HoldToPattern()
    {
        var text = Text ?? string.Empty;
        // Case is changed before the pattern check, so the pattern sees the upper-cased text.
        if (_upperCaseCharactersOnly && text != text.ToUpperInvariant())
            text = text.ToUpperInvariant();
        // Regex.IsMatch accepts a match anywhere in the text, so only an anchored pattern
        // constrains the whole text.
        if (!string.IsNullOrEmpty(_valuePattern) && !Regex.IsMatch(text, _valuePattern))
            text = _lastValidText ?? string.Empty;
        _lastValidText = text;
        if (Text != text)
            Text = text;
    }
}
