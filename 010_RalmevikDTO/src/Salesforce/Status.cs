/*
 * Status code and message; the numeric status is read from the JSON key status into IntStatus.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Ralmevik.DTO.Salesforce
{
    public class Status
    {
        public string Code { get; set; }
        public string Message { get; set; }
        [JsonProperty("status")]
        public int IntStatus { get; set; }
    }
}
