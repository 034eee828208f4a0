/*
 * Declares an MvvmCross value converter from the core TextContentType enum to NSString. Its only
 * member is an empty constructor.
 */
using Foundation;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    using System.Runtime.CompilerServices;
    // NOTE MODEL_TO_VIEW: TextContentType -> TextContentType
    public class TextContentTypeToTextContentTypeConverter : MvxValueConverter<TextContentType, NSString>
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
public TextContentTypeToTextContentTypeConverter()
            {
                
            }
    }
}
