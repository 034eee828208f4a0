/*
 * Defines the Bluetooth framework kinds and a mutable record of one found peripheral: its
 * framework, name, Guid, Uuid, selection flag and password. Fields are public, so holders change
 * them directly.
 */
namespace Ralmevik.Core.Models
{
    public enum BleFramwork
    {
        Spintouch = 0,
        Accubluehome = 1,
        Permascanner = 2,
        Removascan = 3
    }

    public class DiscoveredBlePeripherals
    {
        public BleFramwork BleFramwork;
        public string Name;
        public string Guid;
        public string Uuid;
        public bool selected = false;
        public string Password;
    }
}
