// Stand-in for ShinyCoreBluetooth.Core.Models: what a scan is asked for (the meter family's
// filter) and the meters it finds.
namespace ShinyCoreBluetooth.Core.Models
{
    /// <summary>The scan filter of one meter family: neither flag for BlueMeter.</summary>
    public class AccuBleType
    {
        public bool IsNoceplus { get; set; }

        public bool IsBlueTouch { get; set; }

        /// <summary>"NovaMax" with IsNoceplus, "NovaPro" with IsBlueTouch, else "BlueMeter".</summary>
        public string DeviceTypeName => IsNoceplus ? "NovaMax" : IsBlueTouch ? "NovaPro" : "BlueMeter";
    }

    /// <summary>What the scan screen is opened with: the meter name (Type) and the filter (Data).</summary>
    public class BleFramwork
    {
        public string Type { get; set; }

        public object Data { get; set; }

        /// <summary>True when the scan is started from the add-device screen.</summary>
        public bool AddDeviceBle { get; set; }
    }

    /// <summary>A meter found by a scan, with the password and nickname the user gives it.</summary>
    public class BlePeripheral
    {
        public string Uuid { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }
    }
}
