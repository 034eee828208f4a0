/*
 * Same fields as Variant, for a group of variants that share some variation values.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class VariationGroup
    {
        public string Link { get; set; }
        public bool Orderable { get; set; }
        public double Price { get; set; }
        public string ProductId { get; set; }
        public Dictionary<string, string> VariationValues { get; set; }
    }
}
