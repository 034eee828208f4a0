using Newtonsoft.Json;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The value as JSON text, indented when asked (RequestLogger writes headers this way).
        /// </summary>
        public static string ToJson(this object value, bool indented = false)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }
}
