/*
 * Links a source product to a target product, with a link type from ProduckLinkTypeEnum.
 */
using Ralmevik.DTO.Enums;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductLink
    {
        public string SourceProductId { get; set; }

        public string SourceProductLink { get; set; }

        public string TargetProductId { get; set; }

        public string TargetProductLink { get; set; }

        public ProduckLinkTypeEnum Type { get; set; }
    }
}
