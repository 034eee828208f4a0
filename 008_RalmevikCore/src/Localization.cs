/*
 * Supplies the texts of the Bluetooth device screens. Each text is read from the Strings resources
 * under the name of its property and falls back to the English text written beside it. Load hands
 * out one shared instance, and Get lets callers look up a text by a key string instead of a
 * property.
 */
using System.Runtime.CompilerServices;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core
{
    /// <summary>
    /// Texts of the Bluetooth device screens: the Strings resource of the same name where it has
    /// one, else the English text.
    /// </summary>
    public class Localization
    {
        /// <summary>
        /// Created on the first call to Load and reused after that.
        /// </summary>
        static Localization _current;

        public static Localization Load() => _current ?? (_current = new Localization());

        /// <summary>The text under a key: the Strings resource, else this class's property of that name, else the key.</summary>
        public string Get(string key) => Strings.ResourceManager.GetString(key, Strings.Culture) ?? typeof(Localization).GetProperty(key)?.GetValue(this) as string ?? key;

        /// <summary>
        /// CallerMemberName fills key with the calling property's name, so Cancel looks up the
        /// resource "Cancel". Renaming a property changes the resource it reads.
        /// </summary>
        string Text(string english, [CallerMemberName] string key = null) => Strings.ResourceManager.GetString(key, Strings.Culture) ?? english;

        /// <summary>
        /// With no "Cancel" resource for Strings.Culture this returns "Cancel", and Get("Cancel")
        /// gives the same text through this property.
        /// </summary>
        public string Cancel => Text("Cancel");
        public string Retry => Text("Retry");
        public string Continue => Text("Continue");
        public string Device => Text("Device");
        /// <summary>
        /// The resource key is "Bluemeter", the property name, not the English text "BlueMeter".
        /// </summary>
        public string Bluemeter => Text("BlueMeter");
        public string NovaMax => Text("NovaMax");
        public string NovaPro => Text("NovaPro");
        public string PleaseEnterDeviceName => Text("Please enter a name for the device.");
        public string AddDeviceScanning => Text("Scanning for devices\u2026");
        public string PleaseStayNear => Text("Please stay near your device.");
        public string ScanningFor => Text("Scanning for");
        public string ScanningForSimulation => Text("Scanning for the simulated device\u2026");
        public string ConnectDevice => Text("Switch on your device to connect it.");
        public string FailedToCalibrate => Text("Failed to calibrate");
        public string CalibrationFailedMessage => Text("The device could not be calibrated. Do you want to try again?");
        public string CouldNotReachTheBluemeter => Text("Could not reach the BlueMeter");
        public string ScanningFailed => Text("Scanning failed.");
        public string ThePasswordForTheMeter => Text("Enter the password of the meter.");
        public string DoYouWantToConnectTheBluemeter => Text("Do you want to connect the BlueMeter?");
        public string PleaseEnterThePassword => Text("Please enter the password");
        public string Alias => Text("Alias");
        public string PleseEnterANick => Text("Please enter a nickname");
    }
}
