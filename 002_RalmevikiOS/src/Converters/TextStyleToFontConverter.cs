/*
 * Converter typed TextStyle to UIFont that declares only its binding name constant.
 */
namespace Ralmevik.iOS.Converters
{
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using MvvmCross.Converters;
    using UIKit;

    public class TextStyleToFontConverter : MvxValueConverter<TextStyle,UIFont>
    {
        public const string Name = "TextStyleToFont";
    }
}
