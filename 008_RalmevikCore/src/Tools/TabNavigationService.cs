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
        public const string SelectStore = "select_store";
        public const string KitCalibrationTimeThreshold = "kit_calibration_time_threshold";
        public const string AccuBlueCalibrationActive = "accublue_calibration_active";
    }

    /// <summary>Texts of the device screens.</summary>
    public static class LocalizationKeys
    {
        public const string Anchor = "Continue";
        public const string Cancel = "Cancel";
        public const string Save = "Save";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Ok = "OK";
        public const string Loading = "Loading...";
        public const string ModalCancelChangesTitle = "Cancel Changes";
        public const string ModalCancelChangesMessage = "Your changes will be lost. Do you want to cancel them?";
        public const string ModalMissingInformationTitle = "Missing Information";
        public const string ModalMissingInformationMessage = "Please answer every question about your device.";
        public const string CalibrationProgressTitle = "Calibrating";
        public const string CalibrationBeforeThresholdTimePassed = "Keep the kit plugged in and near your phone while it calibrates.";
        public const string CalibrationAfterThresholdTimePassed = "Calibration is taking longer than usual. Keep the kit plugged in and near your phone.";
        public const string CalibrationSuccessful = "Your kit is calibrated.";
        public const string CalibrationFailed = "Calibration Failed";
        public const string CalibrationFailure = "The kit could not be calibrated. Please try again.";
        public const string CalibrationFailureNotComplete = "Calibration did not complete. Keep the kit near your phone and try again.";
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

        /// <summary>Closes the modal the device screens are shown in.</summary>
        public static Task<bool> CloseModalPage() =>
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().ChangePresentation(new Routing.Presentation.CloseModalPresentationHint());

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
