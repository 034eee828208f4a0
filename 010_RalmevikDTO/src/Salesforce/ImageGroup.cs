/*
 * Groups images under one view type together with a list of variation attributes.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ImageGroup
    {
        public List<Image> Images { get; set; }

        public List<VariationAttribute> VariationAttributes { get; set; }

        public string ViewType { get; set; }
    }
}
