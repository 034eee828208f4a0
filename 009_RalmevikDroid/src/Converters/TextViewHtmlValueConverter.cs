/*
 * Renders HTML in compact mode after first stripping any style blocks, so their CSS never shows up
 * as text.
 */
using AndroidX.Core.Text;
using MvvmCross.Converters;
using System;
using System.Text.RegularExpressions;

namespace Ralmevik.Droid.Converters
{
    public class TextViewHtmlValueConverter : MvxValueConverter<string, Android.Text.ISpanned>
    {
        public new const string Name = "TextViewHtmlValueConverter";

        protected override Android.Text.ISpanned Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // [\w\W] matches any character including newlines, and the lazy +? stops at the
            // nearest closing tag: "<style>p{}</style><b>Hi</b>" becomes "<b>Hi</b>".
            return HtmlCompat.FromHtml(Regex.Replace(value, "<style[\\w\\W]+?</style>", ""), HtmlCompat.FromHtmlModeCompact);
        }
    }
}
