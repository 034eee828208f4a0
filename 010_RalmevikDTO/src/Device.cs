/*
 * Describes one device record exchanged as JSON. Newtonsoft's JsonProperty attributes map the
 * external key names, which mix casings, onto the C# properties, and properties without an
 * attribute bind under their own property names. Every field except InstrumentType and SortDate is
 * a string, so ids, dates, versions and flags are read and written unparsed, and any conversion
 * happens outside this class.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO
{
    public partial class Device
    {
        [JsonProperty("ID")]
        public string ID { set; get; }

        [JsonProperty("Device_Name")]
        public string DeviceName { set; get; }


        [JsonProperty("Friendly_Device_Name")]
        public string DeviceFriendlyName { set; get; }

        [JsonProperty("GUID")]
        public string GUID { set; get; }

        [JsonProperty("UUID")]
        public string UUID { set; get; }

        [JsonProperty("device_added_date_time ")]
        public string Device_Added_Date_Time { get; set; }

        [JsonProperty("Device_Updated_Date_Time ")]
        public string Device_Updated_Date_Time { get; set; }

        [JsonProperty("Relate_ID")]
        public string Relate_ID { get; set; }

        [JsonProperty("user_id")]
        public string User_ID { get; set; }

        [JsonProperty("device_type")]
        public string Device_Type { get; set; }

        [JsonProperty("Device_Version")]
        public string Device_Version { get; set; }

        [JsonProperty("Device_Serial")]
        public string Device_Serial { get; set; }

        [JsonProperty("Device_Image")]
        public string Device_Image { get; set; }

        /// <summary>
        /// With no attribute, this binds to the JSON key Pool_ID exactly as the property is named.
        /// </summary>
        public string Pool_ID { get; set; }

        public string Update_Device { get; set; }
        /// <summary>
        /// Active is text, not a bool, so any value in the JSON is kept as written.
        /// </summary>
        [JsonProperty("Active")]
        public string Active { get; set; }

        /// <summary>The pool's device id this device was decoded from (see Utils.DecodePoolDeviceId).</summary>
        public string PoolSelectedDeviceId { get; set; }

        /// <summary>Devices of one group share this value.</summary>
        public string GroupFromat { get; set; }

        /// <summary>
        /// Newtonsoft reads this enum from either its number or a matching member name, and writes
        /// it as a number by default.
        /// </summary>
        public Enums.InstrumentType InstrumentType { get; set; }

        public string Chamber { get; set; }

        /// <summary>Platform name ("iOS", "Android") of the phone the device was paired with.</summary>
        public string OperatingSystem { get; set; }

        public string Display { get; set; }

        /// <summary>
        /// Nullable, so it stays null unless it is set or supplied in the JSON.
        /// </summary>
        public System.DateTime? SortDate { get; set; }
    }
}
