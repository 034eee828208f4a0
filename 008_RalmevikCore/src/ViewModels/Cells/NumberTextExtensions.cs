using System.Linq;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Text helpers for the entry cells' number validators.
    /// </summary>
    public static class NumberTextExtensions
    {
        /// <summary>
        /// Keeps only the digits of a formatted number ("$1,250" gives "1250", "(555) 010" gives
        /// "555010").
        /// </summary>
        public static string RemoveSpecialCharactersForNumberText(this string text)
        {
            return new string(text.Where(char.IsDigit).ToArray());
        }
    }
}
