/*
 * Converter typed TextInputType to UIKeyboardType whose only declared member is its binding name
 * constant.
 */
namespace Ralmevik.iOS.Converters
{
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using MvvmCross.Converters;
    using UIKit;

    public class TextInputTypeToKeyboardInputTypeConverter : MvxValueConverter<TextInputType, UIKeyboardType>
    {
        public const string Name = "TextInputTypeToKeyboardInputType";
    }
}
