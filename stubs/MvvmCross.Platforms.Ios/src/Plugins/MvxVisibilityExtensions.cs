// Stand-in for the MvvmCross Visibility plugin's rule of what a bound value means for
// visibility; one file, compiled into both the Android and the iOS platform stand-ins.
namespace MvvmCross.Plugin.Visibility
{
    /// <summary>Whether a bound value means "visible": true, a non-empty string, a non-zero number, any other object.</summary>
    public static class MvxVisibilityExtensions
    {
        public static bool IsVisible(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool b:
                    return b;
                case string s:
                    return !string.IsNullOrEmpty(s);
                case int i:
                    return i != 0;
                case long l:
                    return l != 0;
                case double d:
                    return d != 0;
                case decimal m:
                    return m != 0;
                default:
                    return true;
            }
        }
    }
}
