/*
 * Binding converter from string to NSAttributedString whose class body declares nothing further.
 */
using Ralmevik.Core.Resources;
using MvvmCross.Converters;
using UIKit;
using MvvmCross.Localization;

namespace Ralmevik.iOS.Converters
{
    public class GiftCardBalanceTextConverter : MvxValueConverter<string, Foundation.NSAttributedString>
    {
        
    }
}
