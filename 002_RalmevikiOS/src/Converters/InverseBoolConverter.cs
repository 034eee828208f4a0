using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    public class InverseBoolConverter : MvxValueConverter<bool, bool>
    {
        /// <summary>
        /// Name used to refer to this converter in binding declarations.
        /// </summary>
        public const string Name = "InverseBoolConverter";
    }
}
