/*
 * Converter typed from a pair of TextStyleEnum and an int to UIFont; its only declared member is
 * its binding name constant.
 */
namespace Ralmevik.iOS.Converters
{
    using System;
    using Ralmevik.Core.Tools.Constants;
    using Ralmevik.Core.Tools.Enums;
    using MvvmCross.Converters;
    using UIKit;

    public class TextStyleToFontStyleConverter : MvxValueConverter<Tuple<TextStyleEnum, int>, UIFont>
    {
        public const string Name = "TextStyleToFontStyle";
    }
}
