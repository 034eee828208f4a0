/*
 * Declares a string-to-NSAttributedString converter with no members.
 */
using Foundation;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    public class PriceStrikethroughConverter : MvxValueConverter<string, NSAttributedString>
    {
        
    }
}
