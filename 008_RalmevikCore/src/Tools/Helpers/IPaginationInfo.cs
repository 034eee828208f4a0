/*
 * Page metadata for paged results; the generic form adds that page's items as a settable list.
 */
using System.Collections.Generic;

namespace Ralmevik.Core.Tools.Helpers
{
    public interface IPaginationInfo
    {
        int PageStartIndex { get; set; }
        int PageTotal      { get; set; }
        int TotalResults   { get; set; }
    }

    public interface IPaginationInfo<T> : IPaginationInfo
    {
        List<T> Items { get; set; }
    }
}
