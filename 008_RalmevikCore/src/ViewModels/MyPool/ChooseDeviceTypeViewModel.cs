/*
 * Chooses which kind of BLE kit to use and tries to connect to it as soon as the view appears.
 * ViewAppearing rebuilds the device-type list and picks a type from the reanchoring flag and the
 * stored kit serial number and manufacturer. It then calls Connect, which the scan command also
 * runs. The DeviceTypeSelected setter keeps the scan button and TabNavigationService.DeviceType in
 * step with the choice. After a successful connection, stored preferences decide whether
 * calibration, a firmware update or closing the page follows.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Microsoft.Maui.Storage;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.MyPool
{
	public partial class ChooseDeviceTypeViewModel : BaseListViewModel
	{
		#region Variables

		private BleFramwork? _deviceTypeSelected;
		private BleDeviceTypeListCellViewModel _deviceTypes;
		private bool _scanButtonEnabled;
		private IMvxAsyncCommand _scanButtonCommand;
		#endregion

		#region Properties

		public BleFramwork? DeviceTypeSelected
		{
			set
			{
				// A repeated non-null value returns early without touching the navigation service;
				// null is always written through and disables scanning.
				if (value != null && value.Value.Equals(_deviceTypeSelected))
				{
					return;
				}

				_deviceTypeSelected = value;

				ScanButtonEnabled = _deviceTypeSelected != null;

				TabNavigationService.DeviceType = _deviceTypeSelected;
			}
		}

		public BleDeviceTypeListCellViewModel DeviceTypes
		{
			get => _deviceTypes;
			set => SetProperty(ref _deviceTypes, value);
		}

		public bool ScanButtonEnabled
		{
			get => _scanButtonEnabled;
			set => SetProperty(ref _scanButtonEnabled, value);
		}

		public string AnchorButtonTitle => LocalizationKeys.Anchor.ToUpper();

		public ButtonStyle AnchorButtonStyle { get; } = ButtonStyle.GreyText;
		public IMvxAsyncCommand ScanButtonCommand
		{
			get => _scanButtonCommand;
		}
		#endregion

		#region Methods

		public override async void ViewAppearing()
		{
			base.ViewAppearing();
			try
			{
				// The command is built once and reused on later appearances; its errors are only
				// written to debug output.
				if (_scanButtonCommand == null)
				{
					_scanButtonCommand = new MvxAsyncCommand(async () =>
					{
						try
						{
							await Connect();
						}
						catch (Exception ex)
						{
							System.Diagnostics.Debug.WriteLine("Error in ScanButtonCommand: " + ex.Message);
						}
					});
				}

				// Scanning starts disabled and is enabled again below only when a type was already
				// chosen.
				ScanButtonEnabled = false;
				DeviceTypes = new BleDeviceTypeListCellViewModel(_deviceTypeSelected);
				ListItems = DeviceTypes.Items;
				TabNavigationService.DeviceType = _deviceTypeSelected;

				// Reanchoring takes priority over every stored value: it forces Permascanner and
				// connects straight away.
				var reanchorKit = await TabNavigationService.KitNeedsReanchoring;
				if (reanchorKit == true)
				{
					DeviceTypeSelected = BleFramwork.Permascanner;
					_deviceTypes.ChangeCheckedItem(BleFramwork.Permascanner);
					await Connect();
					return;
				}

				if (_deviceTypeSelected != null)
				{
					ScanButtonEnabled = true;
				}

				// Without a stored kit serial number, Permascanner is also forced and connected at
				// once, skipping the manufacturer lookup.
				if (string.IsNullOrEmpty(Preferences.Get(PreferencesKeys.KitSerialNumber, string.Empty)))
				{
					DeviceTypeSelected = BleFramwork.Permascanner;
					_deviceTypes.ChangeCheckedItem(BleFramwork.Permascanner);
					await Connect();
					return;
				}

				if (string.IsNullOrEmpty(Preferences.Get(PreferencesKeys.KitManufacturer, string.Empty)))
				{
					DeviceTypeSelected = BleFramwork.Removascan;
					_deviceTypes.ChangeCheckedItem(BleFramwork.Removascan);
				}
				else
				{
					var kitManufacturer = Preferences.Get(PreferencesKeys.KitManufacturer, string.Empty);
					// A stored string that parses as a BleFramwork, e.g. "Permascanner", selects
					// that type; anything else falls back to Removascan, as an empty value does.
					if (Enum.TryParse(typeof(BleFramwork), kitManufacturer, out var selectedFramework))
					{
						DeviceTypeSelected = (BleFramwork)selectedFramework;
						_deviceTypes.ChangeCheckedItem((BleFramwork)selectedFramework);
					}
					else
					{
						DeviceTypeSelected = BleFramwork.Removascan;
						_deviceTypes.ChangeCheckedItem(BleFramwork.Removascan);
					}
				}
				await Connect();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Error in ViewAppearing: " + ex.Message);
			}
		}

		private async Task<bool> Connect()
		{
			try
			{
				// Calibration takes precedence over a pending firmware update, and the page only
				// closes when neither preference is set.
				if (await ConfigureBleDeviceAutomation())
				{
					if (Preferences.Get(PreferencesKeys.KitNeedsCalibration, false))
					{
						TabNavigationService.ShowCalibrationProgressPage().FireAndForget();
					}
					else if (Preferences.Get(PreferencesKeys.AccuBlueRequireFirmwareUpdate, false))
					{
						TabNavigationService.ShowKitUpdatePage(AccuBlueUpdateType.Firmware).FireAndForget();
					}
					else
					{
						this.Close();
					}
					return true;
				}
				else
				{
					// A false configuration result shows the anchor failure prompt and returns
					// false, whatever the prompt returns.
					ShowErrorMessagePrompt(AccountProfileError.AnchorFailure);
					return false;
				}
			}
			catch (AccuBlueServiceException ex)
			{
				// Service and connection exceptions keep their own error code, falling back to
				// AnchorFailure when it is null; the prompt's result becomes the return value.
				return ShowErrorMessagePrompt(ex?.Error ?? AccountProfileError.AnchorFailure);
			}
			catch (AccuBlueConnectionUnavailableException ex)
			{
				return ShowErrorMessagePrompt(ex?.Error ?? AccountProfileError.AnchorFailure);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Error in reading trend: " + ex.Message);
				// Any other exception is logged and reported as a connection failure.
				return ShowErrorMessagePrompt(AccountProfileError.ConnectionFailed);
			}
		}
		#endregion
	}
}
