using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralmevik.DTO
{
    // The device-detail screen's fields (its specification answers and connection history).
    public partial class Device : System.ICloneable
    {
        /// <summary>The numeric form of ID: 0 for a device the server has not stored yet.</summary>
        [JsonIgnore]
        public int DeviceId
        {
            get => int.TryParse(ID, out var id) ? id : 0;
            set => ID = value.ToString();
        }

        /// <summary>Active as a flag: "1" or "true".</summary>
        [JsonIgnore]
        public bool IsActive => Active == "1" || string.Equals(Active, "true", System.StringComparison.OrdinalIgnoreCase);

        public bool AddLiquidChlorine { get; set; }

        public bool Boostermeter { get; set; }

        public string MakeModel { get; set; }

        public bool MonitorChemicals { get; set; }

        public bool ProvideInstructions { get; set; }

        public int SanitiserTypeId { get; set; }

        public int DeviceTypeId { get; set; }

        public List<DeviceConnection> DeviceConnections { get; set; }

        // The state the device cell keeps of a tester.
        [JsonIgnore]
        public string Name { get => DeviceName; set => DeviceName = value; }

        public string DeviceTypeCode { get; set; }

        public string WaterTestDate { get; set; }

        public int? TriggerEvent { get; set; }

        public string LastSamplingStatus { get; set; }

        public System.DateTime LastConnectionTime { get; set; }

        public string LastConnectionMessage { get; set; }

        public int DeviceConnectionStatus { get; set; }

        public bool IsCalibrated { get; set; }

        /// <summary>A shallow copy: the connection list is shared.</summary>
        public object Clone() => MemberwiseClone();
    }

    /// <summary>One connection of a device to the service, as the device history lists it.</summary>
    public class DeviceConnection
    {
        public string ReceivedDate { get; set; }

        public string SerialNumber { get; set; }

        public string ConnectionType { get; set; }

        public string ConnectionData { get; set; }
    }
}
