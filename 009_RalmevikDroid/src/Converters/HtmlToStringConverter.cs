/*
 * Renders HTML into styled text using compact mode. A custom tag handler inserts a tab-indented
 * bullet for list items that the HTML parser hands to it. Empty or null input skips parsing.
 */
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using MvvmCross.Converters;
using System;
using AndroidX.Core.Text;
using static Android.Text.Html;

namespace Ralmevik.Droid.Converters
{
    public class HtmlToStringConverter : MvxValueConverter<string, ISpanned>
    {
        protected override ISpanned Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Skips HTML parsing for null or empty input.
                return new SpannedString(value);
            }

            // A new TagHandler is created per conversion, so its opening/closing state never
            // carries over between strings.
            return (ISpanned)HtmlCompat.FromHtml(value, HtmlCompat.FromHtmlModeCompact, null, new TagHandler());
        }

        public class TagHandler : Java.Lang.Object, ITagHandler
        {
            /// <summary>
            /// Toggles between calls for each li tag: true means the next li call is an opening
            /// one. It relies on open and close calls strictly alternating rather than on the
            /// opening argument.
            /// </summary>
            bool first = true;

            public void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader)
            {
                if (tag.Equals("li"))
                {
                    char lastChar = (char)0;
                    if (output.Length() > 0)
                    {
                        lastChar = output.CharAt(output.Length() - 1);
                    }
                    if (first)
                    {
                        // Starts the bullet on a new line unless output already ends with one, so
                        // "a<li>b" yields "a\n\t•  b".
                        if (lastChar == '\n')
                            output.Append("\t•  ");
                        else
                            output.Append("\n\t•  ");
                        first = false;
                    }
                    else
                    {
                        first = true;
                    }
                }
            }
        }
    }
}
