using System.Collections.Generic;

namespace Ralmevik.SAL.Extensions
{
    /// <summary>
    /// Helpers for the query dictionaries the clients build.
    /// </summary>
    public static class QueryExtensions
    {
        /// <summary>
        /// Adds the values as one comma-separated parameter; a null or empty list adds nothing.
        /// </summary>
        public static Dictionary<string, string> AppendToQueryParameters(this Dictionary<string, string> query, string key, IEnumerable<string> values)
        {
            if (values == null)
            {
                return query;
            }

            var joined = string.Join(",", values);
            if (!string.IsNullOrEmpty(joined))
            {
                query[key] = joined;
            }

            return query;
        }
    }
}
