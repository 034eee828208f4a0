/*
 * Flags which kinds a product is (bundle, item, master, option, set, variant or variation group)
 * as separate bools rather than as one enum.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductType
    {
        public bool Bundle { get; set; }

        public bool Item { get; set; }

        public bool Master { get; set; }

        public bool Option { get; set; }

        public bool Set { get; set; }

        public bool Variant { get; set; }

        public bool VariationGroup { get; set; }
    }
}
