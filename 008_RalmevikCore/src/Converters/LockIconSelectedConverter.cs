/*
 * Declares an MvvmCross converter typed from bool to string; its body adds no overrides of its
 * own.
 */
using MvvmCross.Converters;

namespace Ralmevik.Core.Converters {
    public class LockIconSelectedConverter : MvxValueConverter<bool, string> {
    }
}
