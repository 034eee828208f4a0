/*
 * Converter typed from TextColorEnum to UIColor whose class declares only the binding name
 * constant, Name.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    public class TextStyleToColorStyleConverter : MvxValueConverter<TextColorEnum, UIColor>
    {
        public const string Name = "TextStyleToColorStyleConverter";
    }
}
