// What the security-code cell binds on a FormatTextField.
using System;

namespace Ralmevik.iOS;

public partial class FormatTextField
{
    /// <summary>The field's text, as a two-way binding reads and writes it.</summary>
    public string Value
    {
        get => Text;
        set => Text = value;
    }

    /// <summary>Raised as the user edits the text, so a two-way binding reads Value back.</summary>
    public event EventHandler ValueChanged
    {
        add => EditingChanged += value;
        remove => EditingChanged -= value;
    }
}
