/*
 * Describes a part product as returned in JSON: its identifiers, images with a list of media
 * entries, sales price and availability messages. Only PartNumber names an explicit JSON key. The
 * other properties rely on Json.NET's default name matching, which ignores case when
 * deserializing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PartProductsDetail
    {
        [JsonProperty("partNumber")]
        public string PartNumber { get; set; }
        public string Name { get; set; }
        public string Sku { get; set; }
        public PartImages Images { get; set; }
        public PartPrice Price { get; set; }
        public PartAvailability Availability { get; set; }
        /// <summary>
        /// This flag is typed as a string, not a bool.
        /// </summary>
        public string IsTopFrequencyProduct { get; set; }
    }
    public class PartImages
    {
        public string Type { get; set; }
        public string Alt { get; set; }
        public string Link { get; set; }
        public string Title { get; set; }
        public System.Collections.Generic.List<Medium> Medium { get; set; }
    }
    public class Medium
    {
        public string Alt { get; set; }
        public string Url { get; set; }
        public string Index { get; set; }
        public string Title { get; set; }
        public string AbsURL { get; set; }
    }
    public class PartPrice
    {
        public PartSales Sales { get; set; }
    }
    public class PartSales
    {
        public double Value { get; set; }
        public string Currency { get; set; }
        public string Formatted { get; set; }
        /// <summary>
        /// A decimal price kept as text, alongside the numeric Value and the display string in
        /// Formatted.
        /// </summary>
        public string DecimalPrice { get; set; }
    }
    public class PartAvailability
    {
        public System.Collections.Generic.List<string> Messages { get; set; }
        /// <summary>
        /// Typed as object, so any JSON token, including null, is accepted without a fixed shape.
        /// </summary>
        public object InStockDate { get; set; }
    }
}
