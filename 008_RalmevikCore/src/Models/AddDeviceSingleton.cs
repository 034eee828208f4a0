using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.Models
{
    /// <summary>
    /// What the add-device flow keeps while the user adds a meter: the meter family being added.
    /// </summary>
    public class AddDeviceSingleton
    {
        public static AddDeviceSingleton Instance { get; } = new AddDeviceSingleton();

        public DeviceType DeviceTypeApp { get; set; }
    }
}
