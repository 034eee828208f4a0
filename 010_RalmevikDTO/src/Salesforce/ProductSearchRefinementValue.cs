/*
 * Describes one refinement value with its label, hit count and presentation id. Values nests child
 * values of the same type, which forms a tree.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductSearchRefinementValue
    {
        public string Description { get; set; }

        public int HitCount { get; set; }

        public string Label { get; set; }

        public string PresentationId { get; set; }

        public string Value { get; set; }

        public List<ProductSearchRefinementValue> Values { get; set; }
    }
}
