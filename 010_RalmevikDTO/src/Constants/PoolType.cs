/*
 * Pool kinds, JSON-serialized by name; explicit numbers put PoolAndSpa at 2 and SpaOnly at 3.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Constants
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PoolType
    {
        PoolOnly = 1,
        SpaOnly = 3,
        PoolAndSpa = 2
    }
}
