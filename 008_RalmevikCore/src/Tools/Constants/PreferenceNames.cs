/*
 * Preference key strings for whether the Bluetooth and location dialogs were shown, plus a mutable
 * static flag.
 */
namespace Ralmevik.Core.Tools.Constants
{
	public static class PreferenceNames
	{
		public const string BLE_DIALOG_DISPLAYED = "Ble_Diolog_Displayed";
		public const string LOC_DIALOG_DISPLAYED = "Location_Diolog_Displayed";
		public static bool HOLD_FOR_TEST = false;
	}
}
