/*
 * One product variant: id, link, price, orderable flag and its variation values keyed by
 * attribute.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Variant
    {
        public string Link { get; set; }
        public bool Orderable { get; set; }
        public double Price { get; set; }
        public string ProductId { get; set; }
        public Dictionary<string, string> VariationValues { get; set; }
    }
}
