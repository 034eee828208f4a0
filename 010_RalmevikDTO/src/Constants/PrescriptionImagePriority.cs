/*
 * Image priority kinds, serialized by member name and numbered 0 to 2 implicitly.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Constants
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PrescriptionImagePriority
    {
        Liquid,
        Solid,
        Tabs
    }
}
