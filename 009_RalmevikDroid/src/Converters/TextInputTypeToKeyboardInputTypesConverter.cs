/*
 * Maps the shared TextInputType enum to Android keyboard input flags. Checks run in order, and any
 * value not listed falls back to plain text.
 */
using Android.Text;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class TextInputTypeToKeyboardInputTypesConverter : MvxValueConverter<TextInputType, InputTypes>
    {
        public const string Name = "TextInputTypeToKeyboardInputTypes";

        protected override InputTypes Convert(TextInputType value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == TextInputType.Phone)
            {
                return InputTypes.ClassPhone;
            }

            if (value == TextInputType.Email)
            {
                // The email variation asks keyboards for an address layout.
                return InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            }

            if (value == TextInputType.Default)
            {
                return InputTypes.ClassText;
            }

            if (value == TextInputType.Note)
            {
                // Capitalizes the first letter of each sentence.
                return InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            }

            if (value == TextInputType.NoteNoCorrection || value == TextInputType.TextNoCorrection)
            {
                // Both no-correction values use the visible-password variation, which keyboards
                // typically treat as text with no suggestions or autocorrect, while the characters
                // stay visible.
                return InputTypes.ClassText | InputTypes.TextVariationVisiblePassword;
            }
            if (value == TextInputType.Password || value == TextInputType.NewPassword)
            {
                // Both password values mask the input.
                return InputTypes.ClassText | InputTypes.TextVariationPassword;
            }
            if (value == TextInputType.Numeric)
            {
                // Numeric input also allows a decimal point.
                return InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            }

            // Default for any unmatched value, including ones added to the enum later.
            return InputTypes.ClassText;
        }
    }
}
