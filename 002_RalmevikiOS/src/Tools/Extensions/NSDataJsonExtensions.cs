using System.Text;
using Foundation;
using Newtonsoft.Json;

namespace Ralmevik.iOS.View.Base
{
    public static class NSDataJsonExtensions
    {
        /// <summary>Reads the data as UTF-8 JSON into a T.</summary>
        public static T ParseJSON<T>(this NSData data)
            => data == null ? default : JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data.ToArray()));
    }
}
