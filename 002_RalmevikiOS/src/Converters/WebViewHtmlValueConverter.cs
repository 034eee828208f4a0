/*
 * String-to-string converter whose class body declares no members.
 */
using Ralmevik.Core.Resources;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    public class WebViewHtmlValueConverter : MvxValueConverter<string, string>
    {
        
    }

}
