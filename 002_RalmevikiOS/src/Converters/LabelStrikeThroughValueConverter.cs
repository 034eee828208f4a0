/*
 * String-to-NSAttributedString converter whose only member is the binding name constant, Name.
 */
using Foundation;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    public class LabelStrikeThroughValueConverter : MvxValueConverter<string, NSAttributedString>
    {
        public const string Name = "LabelStrikeThrough";
        
    }
}
