/*
 * Reads loosely written JSON booleans into bool values; writing is left to the default serializer.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Converters
{
    public class BooleanJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The token text is lowercased and trimmed first, so "Yes ", "Y" and 1 all give true.
            switch (reader.Value.ToString().ToLower().Trim())
            {
                case "1":
                case "y":
                case "yes":
                case "true":
                    return true;

                case "0":
                case "n":
                case "no":
                case "false":
                    return false;
            }
            // Other text goes to a new default serializer, without the caller's settings or
            // converters.
            return new JsonSerializer().Deserialize(reader, objectType);
        }

        /// <summary>
        /// False here means WriteJson is never called.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
