using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Models
{
    /// <summary>A Bluetooth water-testing machine the phone has paired, with its permission answers.</summary>
    public class BluetoothMachine
    {
        /// <summary>"{InstrumentType} {Id}", e.g. "Accublue A1".</summary>
        public string Name { get; set; }
        public bool? BluetoothPermission { get; set; }
        public bool? LocationPermission { get; set; }
        public bool? IsOn { get; set; }
    }

    /// <summary>What a device row of the manage-pool screen offers.</summary>
    public enum ManagePoolWaterTestStatus
    {
        Unknown,
        NeedsPermission,
        PermissionDenied,
        NeedsPlugInAndTurnOn,
        GetTestResults
    }

    /// <summary>The phone permission a device row needs.</summary>
    public enum Permission
    {
        Bluetooth,
        Location
    }

    /// <summary>Button captions of the manage-pool rows.</summary>
    public static class ButtonTitle
    {
        public const string TEST = "Test";
    }
}
