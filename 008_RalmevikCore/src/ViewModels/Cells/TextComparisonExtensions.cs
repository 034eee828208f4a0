using System;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Text comparison helpers for captions and codes.
    /// </summary>
    public static class TextComparisonExtensions
    {
        /// <summary>Equal ignoring letter case ("ok" equals "OK"); two nulls are equal.</summary>
        public static bool EqualsIc(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
