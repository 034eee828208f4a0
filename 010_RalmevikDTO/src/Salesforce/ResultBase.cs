/*
 * Generic paged result: Data for this page, Start offset, Count returned, Total overall, and Next
 * and Previous links.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ResultBase<T>
    {
        public int Count { get; set; }
        public List<T> Data { get; set; }
        public string Next { get; set; }
        public string Previous { get; set; }
        public string Select { get; set; }
        public int Start { get; set; }
        public int Total { get; set; }
    }
}
