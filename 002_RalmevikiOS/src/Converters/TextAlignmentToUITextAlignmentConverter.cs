/*
 * Converter typed from the TextAlignment enum to UITextAlignment whose only declared member is its
 * binding name constant.
 */
namespace Ralmevik.iOS.Converters
{
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using MvvmCross.Converters;
    using UIKit;

    public class TextAlignmentToUITextAlignmentConverter : MvxValueConverter<TextAlignment,UITextAlignment>
    {
        public const string Name = "TextAlignmentToUITextAlignment";
    }
}
