/*
 * Converter from string to attributed string whose class body adds nothing.
 */
using Ralmevik.Core.Resources;

namespace Ralmevik.iOS.Converters
{
    public class CartStorePickupDetailConverter : MvvmCross.Converters.MvxValueConverter<string, Foundation.NSAttributedString>
    {
        
    }
}
