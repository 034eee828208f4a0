// Stand-in servers' wire format: JSON written and read with the same Newtonsoft settings the
// app's SAL installs (snake_case names, nulls left out, UTC dates), plus the servers' error bodies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Backend
{
    public static class Wire
    {
        /// <summary>The SAL's process-wide JsonConvert settings, configured the same way.</summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            ContractResolver = new WireContractResolver
            {
                NamingStrategy = new SnakeCaseNamingStrategy()
            }
        };

        public static string Serialize(object value) => JsonConvert.SerializeObject(value, Settings);

        public static async Task<string> ReadBodyAsync(HttpContext context)
        {
            using var reader = new StreamReader(context.Request.Body, Encoding.UTF8);
            return await reader.ReadToEndAsync();
        }

        /// <summary>Reads the request body as T; an empty body gives default, bad JSON a BodyDecodingException fault.</summary>
        public static async Task<T> ReadAsync<T>(HttpContext context)
        {
            var text = await ReadBodyAsync(context);
            if (string.IsNullOrWhiteSpace(text))
            {
                return default;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(text, Settings);
            }
            catch (JsonException e)
            {
                throw new ShopFault(400, "BodyDecodingException", "The request body could not be read: " + e.Message);
            }
        }

        public static IResult Json(object body, int status = 200, IDictionary<string, string> headers = null)
            => new WireResult(status, body == null ? null : Serialize(body), "application/json; charset=utf-8", headers);

        public static IResult NoContent() => new WireResult(204, (byte[])null, null, null);

        public static IResult Bytes(byte[] body, string contentType) => new WireResult(200, body, contentType);

        public static string Query(HttpContext context, string name)
        {
            var value = context.Request.Query[name].ToString();
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public static int QueryInt(HttpContext context, string name, int fallback)
            => int.TryParse(Query(context, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : fallback;

        public static double? QueryDouble(HttpContext context, string name)
            => double.TryParse(Query(context, name), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;

        public static double Money(double value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// The DTO's IsoDateFormat converter reads "yyyyMMdd HHmmss.fff" dates but writes nothing;
    /// the backend writes those dates in the form it reads.
    /// </summary>
    public sealed class WireContractResolver : DefaultContractResolver
    {
        private static readonly JsonConverter CompactDate = new CompactDateConverter();

        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            if (property.Converter is Ralmevik.DTO.Responses.IsoDateFormat)
            {
                property.Converter = CompactDate;
            }
            return property;
        }

        private sealed class CompactDateConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => objectType == typeof(DateTime);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
                => writer.WriteValue(((DateTime)value).ToUniversalTime().ToString("yyyyMMdd HHmmss.fff", CultureInfo.InvariantCulture));

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.Value is DateTime date)
                {
                    return date;
                }
                var text = reader.Value?.ToString();
                return DateTime.TryParseExact(text, "yyyyMMdd HHmmss.fff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var exact)
                    ? exact
                    : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            }
        }
    }

    public sealed class WireResult : IResult
    {
        private readonly int _status;
        private readonly byte[] _body;
        private readonly string _contentType;
        private readonly IDictionary<string, string> _headers;

        public WireResult(int status, string body, string contentType, IDictionary<string, string> headers)
            : this(status, body == null ? null : Encoding.UTF8.GetBytes(body), contentType, headers)
        {
        }

        public WireResult(int status, byte[] body, string contentType, IDictionary<string, string> headers = null)
        {
            _status = status;
            _body = body;
            _contentType = contentType;
            _headers = headers;
        }

        public async Task ExecuteAsync(HttpContext httpContext)
        {
            httpContext.Response.StatusCode = _status;
            if (_headers != null)
            {
                foreach (var header in _headers)
                {
                    httpContext.Response.Headers[header.Key] = header.Value;
                }
            }
            if (_body == null)
            {
                return;
            }
            httpContext.Response.ContentType = _contentType;
            httpContext.Response.ContentLength = _body.Length;
            await httpContext.Response.Body.WriteAsync(_body, 0, _body.Length);
        }
    }

    /// <summary>A storefront fault: answered as {"_v":"20.4","fault":{"type":...,"message":...}}.</summary>
    public sealed class ShopFault : Exception
    {
        public ShopFault(int status, string type, string message, Arguments arguments = null) : base(message)
        {
            Status = status;
            Type = type;
            Arguments = arguments;
        }

        public int Status { get; }
        public string Type { get; }
        public Arguments Arguments { get; }

        public IResult ToResult() => Wire.Json(new SalesforceError
        {
            Version = "20.4",
            Fault = new Fault { Type = Type, Message = Message, Arguments = Arguments }
        }, Status);
    }

    /// <summary>Any other server's error: a status and a body (or none).</summary>
    public sealed class ApiError : Exception
    {
        public ApiError(int status, object body, string message = null) : base(message ?? ("HTTP " + status))
        {
            Status = status;
            Body = body;
        }

        public int Status { get; }
        public object Body { get; }

        public IResult ToResult() => Body == null ? new WireResult(Status, (byte[])null, null) : Wire.Json(Body, Status);
    }
}
