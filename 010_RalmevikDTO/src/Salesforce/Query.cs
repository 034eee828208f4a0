/*
 * Holds a text query as a string-to-string map, used by order search requests and results.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Query
    {
        public Dictionary<string, string> TextQuery { get; set; }
    }
}
