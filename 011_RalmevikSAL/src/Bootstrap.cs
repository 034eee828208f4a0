/*
 * Installs process-wide Newtonsoft.Json defaults when Run is called; JsonConvert calls that pass
 * no settings, such as the error-body parsing in the exception types, pick them up only after Run.
 */
using Ralmevik.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Ralmevik.SAL
{
    public static class Bootstrap
    {
        public static void Run()
        {
            SetupSerializationSettings();
        }

        /// <summary>
        /// Sets the default serialization settings for Newtonsoft.Json
        /// </summary>
        private static void SetupSerializationSettings()
        {
            // The factory builds fresh settings on each call; snake case maps PoolType to
            // pool_type, unknown JSON members are skipped and null properties are left out when
            // writing.
            JsonConvert.DefaultSettings = () =>
                new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore,
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                    ContractResolver = new ShouldSerializeContractResolver()
                    {
                        NamingStrategy = new SnakeCaseNamingStrategy()
                    }
                };
        }
    }

    public class ShouldSerializeContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Id on PoolProfile is still read when present but is never written.
            if (property.DeclaringType == typeof(PoolProfile) && property.UnderlyingName == nameof(PoolProfile.Id))
            {
                property.ShouldSerialize = instance => { return false; };
            }
            return property;
        }
    }
}
