/*
 * JSON-mapped types for catalog product details: a frequency value with its selected flag, plus a
 * raw substitution block whose substitute items each carry a status string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class FrequencyInterval
    {
        [JsonProperty("value")]
        public int Value { get; set; }
        [JsonProperty("selected")]
        public bool Selected { get; set; }
    }
    public class Raw
    {
        [JsonProperty("substitution_details")]
        public substitutionDetails substitutionDetails { get; set; }
    }
    public class substitutionDetails
    {
        /// <summary>
        /// The attribute binds the JSON key "SubstituteItems" whatever the C# property is spelled.
        /// </summary>
        [JsonProperty("SubstituteItems")]
        public System.Collections.Generic.List<SubstitueItems> SubstitueItems { get; set; }
    }

    public class SubstitueItems
    {
        [JsonProperty("Status")]
        public string Status { get; set; }
    }
}
