/*
 * Bolds three filter-type labels inside one known reminder subtitle. Text is styled only when it
 * contains the DETECT phrase; otherwise it is returned plain.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class ReminderSubtitleConverter : MvxValueConverter<string, ISpanned>
    {
        private const string DETECT = "Depending on what type of filter";
        private const string firstSpanText = "• Cartridge:";
        private const string secondSpanText = "• Sand:";
        private const string thirdSpanText = "• D.E.:";

        protected override ISpanned Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SpannableString spanText = new SpannableString(value);
            // Null or non-matching text skips all styling.
            if (value?.Contains(DETECT) == true)
            {
                SpanText(spanText, firstSpanText, value);
                SpanText(spanText, secondSpanText, value);
                SpanText(spanText, thirdSpanText, value);
            }
            return spanText;
        }

        private static void SpanText(SpannableString spannable, string toSpan, string originalText)
        {
            // Only the first occurrence of each label is bolded; for example "• Sand:" found at 40
            // bolds characters 40 to 47.
            var index = originalText.IndexOf(toSpan, StringComparison.InvariantCulture);
            if (index != -1)
            {
                // ExclusiveExclusive keeps text inserted at either edge from inheriting the bold.
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), index, index + toSpan.Length, SpanTypes.ExclusiveExclusive);
            }
        }
    }
}
