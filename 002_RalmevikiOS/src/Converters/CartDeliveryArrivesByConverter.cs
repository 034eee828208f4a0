/*
 * Declares a converter from string to NSAttributedString with an empty class body.
 */
using Foundation;
using MvvmCross.Converters;
using UIKit;
using Ralmevik.Core.Resources;

namespace Ralmevik.iOS.Converters
{
    public class CartDeliveryArrivesByConverter : MvxValueConverter<string, NSAttributedString>
    {
        
    }
}
