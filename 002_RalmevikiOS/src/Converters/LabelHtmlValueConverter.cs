/*
 * String-to-attributed-string converter that declares only its binding name constant, Name.
 */
using Foundation;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    public class LabelHtmlValueConverter : MvxValueConverter<string, NSAttributedString>
    {
        public const string Name = "LabelHtml";
        
    }
}
