/*
 * Renders bound text as HTML by having Foundation's HTML importer parse the string into an
 * attributed string that carries the markup's styling.
 */
using Foundation;
using Ralmevik.Core.Resources;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    public class TextToHtmlConverter : MvxValueConverter<string, NSAttributedString>
    {
        /// <summary>The text read as an HTML document; no text gives an empty string.</summary>
        protected override NSAttributedString Convert(string value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and empty input skip the parse and give an empty attributed string.
            if (string.IsNullOrEmpty(value))
                return new NSAttributedString(string.Empty);

            var error = new NSError();
            // NSData.FromString turns the text into bytes for the importer, which reports any
            // parse failure through the ref error argument.
            return new NSAttributedString(NSData.FromString(value), new NSAttributedStringDocumentAttributes { DocumentType = NSDocumentType.HTML }, ref error);
        }
    }



}
