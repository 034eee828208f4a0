/*
 * Bool-to-UIColor converter whose only declared member is its binding name constant.
 */
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    public class EnableStateToBackgroundColorConverter : MvxValueConverter<bool, UIColor>
    {
        public const string Name = "EnableStateToBackgroundColor";
    }
}
