/*
 * Binding converter from string to attributed string that adds no members.
 */
using Foundation;
using Ralmevik.Core.Resources;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    public class ShippingTextConverter : MvxValueConverter<string, NSAttributedString>
    {
        
    }
}
