/*
 * Edits a single Device and saves it through ApiService. Prepare stores a clone of the passed
 * device and builds the save and cancel commands. Each time the view appears, InitView rebuilds
 * the specification cell from that clone, and the save command reads its answers back from that
 * cell. Saving turns the answers into device fields, validates them, then updates or creates the
 * device and activates it when the server reports it inactive. Afterwards it unwinds to the device
 * page, or closes the page if unwinding does not succeed.
 */
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.DTO;
using Ralmevik.Core.ViewModels.Cells;
using System;
using Acr.UserDialogs;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Microsoft.Maui.Storage;

namespace Ralmevik.Core.ViewModels.MyPool
{
	public partial class DeviceDetailViewModel : BaseListViewModel<Device>
	{
		DeviceSpecificationsCellViewModel _deviceSpecifications;
		private IMvxAsyncCommand _saveButtonCommand;
		private IMvxAsyncCommand _cancelButtonCommand;
		private Device _device;
		string _imageSource;

		public ButtonStyle CancelButtonStyle { get; } = ButtonStyle.GreyText;
		public ButtonStyle SaveButtonStyle { get; } = ButtonStyle.GreyText;
		public string CancelButtonTitle => LocalizationKeys.Cancel.ToUpper();
		public string SaveButtonTitle => LocalizationKeys.Save.ToUpper();


		public IMvxAsyncCommand SaveButtonCommand
		{
			get => _saveButtonCommand;
		}
		public IMvxAsyncCommand CancelButtonCommand
		{
			get => _cancelButtonCommand;
		}

		public Device Device
		{
			get => _device;
			set => SetProperty(ref _device, value);
		}

		public string ImageSource
		{
			set
			{
				SetProperty(ref _imageSource, value);
			}
		}

		#region Methods

		public override void Prepare(Device parameter)
		{
			// All later edits and the save work on the object returned by Clone, not on the
			// parameter reference.
			Device = (Device)parameter.Clone();
			_cancelButtonCommand = new MvxAsyncCommand(async () =>
			{
				try
				{
					var confirmCancel = await UserDialogs.Instance.ConfirmAsync(LocalizationKeys.ModalCancelChangesMessage, LocalizationKeys.ModalCancelChangesTitle, LocalizationKeys.Yes, LocalizationKeys.No);
					// Any answer other than an explicit Yes keeps the user on the page.
					if (confirmCancel != true)
					{
						return;
					}
					// If unwinding to the device page does not report success, the current page is
					// closed instead.
					var navigationResult = await NavigationService.UnWindToDevicePage();
					if (navigationResult != true)
					{
						NavigationService.ClosePage();
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine("Error in CancelButtonCommand: " + ex.Message);
				}
			});
			_saveButtonCommand = new MvxAsyncCommand(async () =>
			{
				try
				{
					var baseViewItems = await _deviceSpecifications.GetViewItems();
					// Null items from the specification cell are dropped before each one is
					// wrapped for lookup by type.
					var viewItems = baseViewItems.Where(x => x != null).Select(x => new DeviceSpecificationViewModelItem(x)).ToList();
					// Every specification type must be answered: the non-null count has to equal
					// SpecificationType.Count, or a missing-information alert is shown and nothing
					// is saved.
					if (viewItems.Count != (int)DeviceSpecificationViewModelItem.SpecificationType.Count)
					{
						UserDialogs.Instance.Alert(LocalizationKeys.ModalMissingInformationMessage, LocalizationKeys.ModalMissingInformationTitle);
						return;
					}

					// These flags are true when an item of that type exists at all; only Make
					// contributes a value.
					bool AddLiquidChlorine = viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.FreeChlorine);
					bool Boostermeter = viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.Boostermeter);
					// First throws if no Make item exists, and that exception ends the save in the
					// catch block below.
					string MakeModel = viewItems.First(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.Make).Value;
					bool MonitorChemicals = viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.MonitorChemicals);
					bool ProvideInstructions = viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.ProvideUserInstructions);
					// The sanitiser stays 0 unless chemicals are monitored, and Chlorine wins when
					// both Chlorine and Bromine items are present.
					int SanitiserTypeId = 0;
					if (MonitorChemicals)
					{
						if (viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.Chlorine))
						{
							SanitiserTypeId = (int)SanitiserType.Chlorine;
						}
						else if (viewItems.Any(x => x.Type == DeviceSpecificationViewModelItem.SpecificationType.Bromine))
						{
							SanitiserTypeId = (int)SanitiserType.Bromine;
						}
					}

					_device.AddLiquidChlorine = AddLiquidChlorine;
					_device.Boostermeter = Boostermeter;
					_device.MakeModel = MakeModel;
					_device.MonitorChemicals = MonitorChemicals;
					_device.ProvideInstructions = ProvideInstructions;
					_device.SanitiserTypeId = SanitiserTypeId;
					_device.DeviceTypeId = -1;

					UserDialogs.Instance.ShowLoading(LocalizationKeys.Loading, MaskType.Black);
					var validationResult = await ValidateRequest(_device);
					Device device;
					if (validationResult == true)
					{
						// A positive DeviceId means the device already exists and is updated; zero
						// or a negative id creates a new one.
						if (_device.DeviceId > 0)
						{
							device = await ApiService.UpdateDevice((int)_device.DeviceId, _device);
						}
						else
						{
							device = await ApiService.CreateDevice(_device);
						}
					}
					else
					{
						// A failed validation leaves device null, so nothing below runs and the
						// page stays open.
						device = null;
					}
					UserDialogs.Instance.HideLoading();

					if (device != null)
					{
						if (device.DeviceId > 0)
						{
							// Any IsActive value other than true counts as inactive and triggers
							// activation and a device refresh.
							var deviceIsActive = device.IsActive == true;
							if (!deviceIsActive)
							{
								var output = await ApiService.ActivateDevice(device.DeviceId);
								if (device != null)
								{
									DevicesService.InitializeDevices();
								}
								UserDialogs.Instance.HideLoading();
							}
							var devices = await DevicesService.GetDevices();
							// With exactly one device, its id is stored as the SelectStore
							// preference.
							if (devices.Count == 1)
							{
								Preferences.Set(PreferencesKeys.SelectStore, devices.First().DeviceId.ToString());
							}
						}

						var navigationResult = await NavigationService.UnWindToDevicePage();
						if (navigationResult != true)
						{
							NavigationService.ClosePage();
						}
					}

				}
				catch (Exception ex)
				{
					// The loading overlay is hidden here too, since an exception can skip the
					// HideLoading after the API call.
					UserDialogs.Instance.HideLoading();
					System.Diagnostics.Debug.WriteLine("Error in SaveButtonCommand: " + ex.Message);
				}
			});
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			InitView();
		}

		private void InitView()
		{
			// Rebuilt on every appearance from the current _device in edit mode; the save command
			// reads its answers from this instance.
			_deviceSpecifications = new DeviceSpecificationsCellViewModel(_device, DeviceSpecificationsCellViewModel.ViewMode.Edit);
		}
		#endregion
	}
}
