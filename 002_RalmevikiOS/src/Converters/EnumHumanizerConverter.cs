/*
 * Enum-to-string converter whose only declared member is its binding name constant, Name.
 */
namespace Ralmevik.iOS.Converters
{
    using Humanizer;
    using MvvmCross.Converters;
    using System;

    public class EnumHumanizerConverter : MvxValueConverter<Enum, string>
    {
        public const string Name = "EnumHumanizer";
    }
}
