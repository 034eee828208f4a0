/*
 * Holds a postal code read from the c_postalCode JSON key.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{

    public class PostalCode
    {
        [JsonProperty("c_postalCode")]

        public string C_PostalCode { get; set; }
    }
}
