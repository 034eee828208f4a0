using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Class containing Pagination details for a given endpoint, T is enough to handle infinite scrolling, and should be used when there's no Last page
    /// of results available from the backend.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PaginationInfo<T> : IPaginationInfo<T>
    {
        /// <summary>
        /// Content of one page.
        /// </summary>
        public List<T> Items { get; set; }

        public int PageStartIndex { get; set; }

        public int PageTotal { get; set; }

        /// <summary>
        /// Total across every page; a collection treats zero or less as no data.
        /// </summary>
        public int TotalResults { get; set; }
    }


    /// <summary>
    /// Paginated class to be used when there's a link available to retrieve the last page.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class LinkPaginationInfo<T> : PaginationInfo<T>
    {
        /// <summary>
        /// Link that points to the last page of results.
        /// </summary>
        public string Link { get; set; }
    }
}
