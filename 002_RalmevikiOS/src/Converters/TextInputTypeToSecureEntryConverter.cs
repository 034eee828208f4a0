/*
 * Converter typed TextInputType to bool whose only declared member is its binding name constant.
 */
namespace Ralmevik.iOS.Converters
{
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using MvvmCross.Converters;

    public class TextInputTypeToSecureEntryConverter : MvxValueConverter<TextInputType, bool>
    {
        public const string Name = "TextInputTypeToSecureEntry";
    }
}
