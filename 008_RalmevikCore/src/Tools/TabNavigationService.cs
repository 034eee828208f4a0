using Acr.UserDialogs;
using Microsoft.Maui.Storage;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.FindDealer;

namespace Ralmevik.Core.Tools
{
    /// <summary>Preference keys of the paired testing kit.</summary>
    public static class PreferencesKeys
    {
        public const string KitSerialNumber = "kit_serial_number";
        public const string KitManufacturer = "kit_manufacturer";
        public const string KitNeedsCalibration = "kit_needs_calibration";
        public const string KitNeedsReanchoring = "kit_needs_reanchoring";
        public const string AccuBlueRequireFirmwareUpdate = "accublue_require_firmware_update";
    }

    /// <summary>Texts of the device screens.</summary>
    public static class LocalizationKeys
    {
        public const string Anchor = "Continue";
    }

    /// <summary>
    /// What the device screens share across the tabs: the device type being paired, and the
    /// screens that follow a pairing.
    /// </summary>
    public static class TabNavigationService
    {
        /// <summary>The device type chosen on the device-type screen.</summary>
        public static BleFramwork? DeviceType { get; set; }

        /// <summary>True when the paired kit must be paired again.</summary>
        public static Task<bool?> KitNeedsReanchoring =>
            Task.FromResult<bool?>(Preferences.Get(PreferencesKeys.KitNeedsReanchoring, false));

        /// <summary>Opens the kit calibration steps.</summary>
        public static Task ShowCalibrationProgressPage() =>
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<AbhCalibrationViewModel>();

        /// <summary>Tells the user the kit needs the given update.</summary>
        public static Task ShowKitUpdatePage(AccuBlueUpdateType updateType) =>
            Mvx.IoCProvider.Resolve<IUserDialogs>().AlertAsync($"Your kit needs a {updateType.ToString().ToLowerInvariant()} update. Keep it plugged in and near your phone to install it.", "Kit Update", "OK");

        /// <summary>Runs the task without waiting for it; a failure is only logged.</summary>
        public static async void FireAndForget(this Task task)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error in background task: " + ex.Message);
            }
        }
    }
}
