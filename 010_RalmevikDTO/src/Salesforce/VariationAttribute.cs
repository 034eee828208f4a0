/*
 * Variation attribute id and name with the list of values it allows.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class VariationAttribute
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<VariationAttributeValue> Values { get; set; }
    }
}
