/*
 * Original search term and the terms suggested in its place.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class SuggestedTerms
    {
        public string OriginalTerm { get; set; }
        public List<SuggestedTerm> Terms { get; set; }
    }
}
