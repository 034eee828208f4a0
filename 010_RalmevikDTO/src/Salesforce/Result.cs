using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// Generic list result with count and total, without paging links.
    /// </summary>
    public class Result<T>
    {
        public int Count { get; set; }
        public List<T> Data { get; set; }
        public int Total { get; set; }

    }
}
