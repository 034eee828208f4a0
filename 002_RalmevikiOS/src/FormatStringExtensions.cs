/*
 * Sorts a field's format string into a number, phone or date pattern and rewrites typed text to
 * fit it, always with the invariant culture. Each To method returns the text unchanged when it
 * cannot parse it, so typed input is never lost.
 */
using System;
using System.Globalization;
using System.Linq;

// What FormatTextField.cs uses: the date formats a field
// may carry and the formatters picked by a field's format.
namespace Ralmevik.iOS
{
    /// <summary>The date formats a FormatTextField may be given.</summary>
    public static class DateTimeFormats
    {
        public const string DateFormat = "MM/dd/yyyy";
        public const string FullFormat = "MM/dd/yyyy HH:mm";
        public const string ShortDateFormat = "MM/yy";
    }

    /// <summary>Tells a field's format apart and formats the typed text by it.</summary>
    public static class FormatStringExtensions
    {
        /// <summary>
        /// True only when the format is non-empty and made solely of '#', '0', ',' and '.'. For
        /// example, "#,##0.00" passes and "(###)" does not.
        /// </summary>
        static bool IsNumberPattern(string format) => !string.IsNullOrEmpty(format) && format.All(c => c == '#' || c == '0' || c == ',' || c == '.');

        /// <summary>
        /// A '.' splits the number patterns: "#,##0.00" is decimal and "#,##0" is integer, while an
        /// empty format is neither.
        /// </summary>
        public static bool IsDecimal(this string format) => IsNumberPattern(format) && format.Contains('.');

        public static bool IsInteger(this string format) => IsNumberPattern(format) && !format.Contains('.');

        /// <summary>
        /// Ten '#' plus a '-' or '(' mark a phone format, such as "(###) ###-####". Such a format
        /// never passes IsNumberPattern.
        /// </summary>
        public static bool IsPhoneFormat(this string format) => !string.IsNullOrEmpty(format) && format.Count(c => c == '#') == 10 && format.Any(c => c == '-' || c == '(');

        public static bool IsDateTimeFormat(this string format)
            => format == DateTimeFormats.DateFormat || format == DateTimeFormats.FullFormat || format == DateTimeFormats.ShortDateFormat;

        /// <summary>
        /// The number style accepts thousands separators, so "1,234.5" becomes "1234.50".
        /// </summary>
        public static string ToDecimalFormat(this string text)
            => decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value.ToString("0.00", CultureInfo.InvariantCulture) : text;

        public static string ToIntegerFormat(this string text)
            => long.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value.ToString(CultureInfo.InvariantCulture) : text;

        /// <summary>Ten digits as (xxx) xxx-xxxx; anything else stays as typed.</summary>
        public static string ToPhoneFormat(this string text)
        {
            // Everything but digits is dropped before counting, so "555.123.4567" gives "(555)
            // 123-4567", and null input comes back as null.
            var digits = new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
            return digits.Length == 10 ? $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}" : text;
        }

        public static string ToDateTimeFormat(this string text, string format)
        {
            // The exact formats are tried in this order first, then a general invariant parse;
            // whatever parses is written in the field's own format.
            var formats = new[] { DateTimeFormats.FullFormat, DateTimeFormats.DateFormat, DateTimeFormats.ShortDateFormat, "yyyy-MM-dd" };
            return DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date.ToString(format, CultureInfo.InvariantCulture)
                : text;
        }
    }
}
