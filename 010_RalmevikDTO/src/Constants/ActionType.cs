/*
 * Action kinds, serialized by Newtonsoft.Json as their names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Constants
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ActionType
    {
        DeepLink,
        InAppLink,
        ExternalLink
    }
}
