/*
 * Lists one refinement attribute with its label and the values offered for it.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductSearchRefinement
    {
        public string AttributeId { get; set; }

        public string Label { get; set; }

        public List<ProductSearchRefinementValue> Values { get; set; }
    }
}
