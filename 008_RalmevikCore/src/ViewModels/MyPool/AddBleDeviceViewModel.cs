/*
 * Adds a Bluetooth peripheral to the allowed devices, or starts a scan for one when none is chosen
 * yet. Setting SelectedDevice updates DeviceSelected, and when that becomes true InitView rebuilds
 * the list. The list has a prompt section and a section with password and alias cells. The save
 * command reads those cells, stores the password and name on the selected peripheral, then adds it
 * and closes the screen. With nothing selected, it opens BleScanProgressViewModel with a filter
 * built from the app-wide device type in AddDeviceSingleton. Live edits reach the model only
 * through SubscribeToEntryTextChanged, and only while a device is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.DTO;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;

// Multilanguage
using MvvmCross;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using ShinyCoreBluetooth.Core.Models;
using BleFramwork = ShinyCoreBluetooth.Core.Models.BleFramwork;
using Ralmevik.Core.Models;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public partial class AddBleDeviceViewModel : BaseListViewModel
    {
        private string _saveButtonTitle;
        private IDevicesService _devicesService;
        private IMvxAsyncCommand _saveButtonCommand;
        private IMvxAsyncCommand _cancelButtonCommand;
        private IMvxAsyncCommand _ConnectCommand;
        /// <summary>
        /// Mirrors the chosen peripheral's Selected flag. It gates live name and password updates
        /// and decides which cells InitView builds.
        /// </summary>
        private bool _deviceSelected;
        private bool _isDeviceConnected;
        /// <summary>
        /// The peripheral row being configured; null makes the save command start a scan instead of
        /// saving.
        /// </summary>
        private BlePeripheralSelectionCellViewModel _selectedDevice;
        public override bool HandleSelection
        {
            get { return true; }
        }

        public ButtonStyle CancelButtonStyle
        {
            get { return ButtonStyle.Default; }
        }

        public ButtonStyle SaveButtonStyle
        {
            get { return ButtonStyle.Default; }
        }

        public string CancelButtonTitle
        {
            get { return Localization.Load().Cancel; }
        }

        public string SaveButtonTitle
        {
            set
            {
                _saveButtonTitle = value;
            }
        }

        public IMvxAsyncCommand SaveButtonCommand
        {
            get
            {
                // Created on first access and cached, so the view always binds the same command
                // instance.
                return _saveButtonCommand ?? (_saveButtonCommand = new MvxAsyncCommand(async () =>
                {
                    if (_selectedDevice != null)
                    {
                        var tasks = new List<Task>();
                        // Every cell in every section is visited. Each password cell starts its
                        // own password update task, and an entry cell supplies the alias.
                        foreach (var sec in Sections)
                        {
                            foreach (var cell in sec.Cells)
                            {
                                if (cell is PasswordCellViewModel)
                                {
                                    // The password is read here, outside Task.Run, so the task
                                    // uses the value present when save was pressed.
                                    var blePassword = (cell as PasswordCellViewModel).Text;
                                    tasks.Add(Task.Run(async () =>
                                    {
                                        await Mvx.IoCProvider.Resolve<IDevicesService>().UpdatePeripheralPassword(_selectedDevice.Model, blePassword);
                                    }));
                                }

                                if (cell is EntryCellViewModel)
                                {
                                    var entryText = (cell as EntryCellViewModel).Value;
                                    // An empty alias stops the save before the device is added.
                                    // Password updates already started keep running, but they are
                                    // not awaited.
                                    if (string.IsNullOrEmpty(entryText))
                                    {
                                        UpdateError(Localization.Load().PleaseEnterDeviceName);
                                        return;
                                    }
                                    _selectedDevice.Name = entryText;
                                }
                            }
                        }
                        // Waiting for every password update first means a failed update throws
                        // here, before the device is added or the screen closes.
                        await Task.WhenAll(tasks);
                        tasks.Clear();

                        // add device selected
                        await Mvx.IoCProvider.Resolve<IDevicesService>().AddDevicesAllowed(_selectedDevice.Model);
                        await NavigationService.Close(this);
                    }
                    else
                    {
                        // The scan filter follows the app's device type. BlueMeter sets neither
                        // flag, NovaMax sets IsNoceplus and NovaPro sets IsBlueTouch. Any other
                        // type does nothing, and only the BlueMeter case shows a loading dialog.
                        switch (AddDeviceSingleton.Instance.DeviceTypeApp)
                        {
                            case DeviceType.BlueMeter:
                                DialogService.Instance.ShowLoading(Localization.Load().AddDeviceScanning);
                                var bleFramwork = new BleFramwork();
                                var filter = new AccuBleType();
                                filter.IsNoceplus = false;
                                filter.IsBlueTouch = false;
                                bleFramwork.Data = filter;
                                bleFramwork.AddDeviceBle = true;
                                await NavigationService.Navigate<BleScanProgressViewModel, BleFramwork>(bleFramwork);
                                break;
                            case DeviceType.NovaMax:
                                var bleNoceplus = new BleFramwork();
                                var filterNoceplus = new AccuBleType();
                                filterNoceplus.IsNoceplus = true;
                                filterNoceplus.IsBlueTouch = false;
                                bleNoceplus.Data = filterNoceplus;
                                bleNoceplus.AddDeviceBle = true;
                                await NavigationService.Navigate<BleScanProgressViewModel, BleFramwork>(bleNoceplus);
                                break;
                            case DeviceType.NovaPro:
                                var blueTouchParameter = new BleFramwork();
                                var filterBlueTouch = new AccuBleType();
                                filterBlueTouch.IsNoceplus = false;
                                filterBlueTouch.IsBlueTouch = true;
                                blueTouchParameter.Data = filterBlueTouch;
                                blueTouchParameter.AddDeviceBle = true;
                                await NavigationService.Navigate<BleScanProgressViewModel, BleFramwork>(blueTouchParameter);
                                break;
                            default:
                                break;
                        }
                    }
                }));
            }
        }

        public IMvxAsyncCommand CancelButtonCommand
        {
            get
            {
                return _cancelButtonCommand ?? (_cancelButtonCommand = new MvxAsyncCommand(async () =>
                {
                    await NavigationService.Close(this);
                }));
            }
        }

        public IMvxAsyncCommand OnConnectCommand
        {
            get
            {
                // Unlike save, this adds the selected device without reading the password or alias
                // cells; with no selection it does nothing.
                return _ConnectCommand ?? (_ConnectCommand = new MvxAsyncCommand(async () =>
                {
                    if (_selectedDevice != null)
                    {
                        await Mvx.IoCProvider.Resolve<IDevicesService>().AddDevicesAllowed(_selectedDevice.Model);
                        await NavigationService.Close(this);
                    }
                }));
            }
        }

        private void OnDeviceNameTextChanged(BaseCellViewModel sender, EventArgs e)
        {
            // Entry edits rename the model only after a device is selected.
            if ((sender is EntryCellViewModel) && _deviceSelected)
            {
                _selectedDevice.Name = (sender as EntryCellViewModel).Value;
            }
            else if ((sender is PasswordCellViewModel))
            {
                if (_deviceSelected)
                {
                    var blePassword = (sender as PasswordCellViewModel).Text;
                    // The update task is not awaited, so the handler returns before the password
                    // is stored.
                    Mvx.IoCProvider.Resolve<IDevicesService>().UpdatePeripheralPassword(_selectedDevice.Model, blePassword);
                }
            }
        }

        public void SubscribeToEntryTextChanged(EntryCellViewModel cell)
        {
            // Any property change on the cell, not only its value, runs the handler, with the cell
            // passed as sender.
            cell.PropertyChanged += (s, e) => OnDeviceNameTextChanged(cell, e);
        }

        public bool DeviceSelected
        {
            get => _deviceSelected;
            set
            {
                _deviceSelected = value;
                RaisePropertyChanged(nameof(DeviceSelected));
                // Only a change to true rebuilds the cells; setting false keeps the current list.
                if (_deviceSelected)
                {
                    InitView();
                }
            }
        }

        public bool IsDeviceConnected
        {
            set
            {
                _isDeviceConnected = value;
                // Losing the connection empties the second section, which holds the password and
                // alias cells. This happens only when at least two sections exist.
                if (!_isDeviceConnected)
                {
                    if (Sections != null && Sections.Count >= 2)
                    {
                        Sections[1].Cells.Clear();
                        ShowSections();
                    }
                }
            }
        }

        public BlePeripheralSelectionCellViewModel SelectedDevice
        {
            set
            {
                _selectedDevice = value;
                // A null device counts as not selected. For example, a row whose Selected is true
                // sets DeviceSelected to true, so InitView shows its stored password and name.
                DeviceSelected = _selectedDevice != null ? _selectedDevice.Selected : false;
            }
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // The list is built here only when no peripherals are stored yet; otherwise it waits
            // for a selection to trigger InitView.
            var devices = await Mvx.IoCProvider.Resolve<IDevicesService>().GetPeripherals();
            if (devices == null || devices.Count == 0)
            {
                InitView();
            }
        }

        private void UpdateError(string errorMessage)
        {
            // The error lives in section 0, and the method does nothing unless there are at least
            // two sections.
            if (Sections == null || Sections.Count <= 1)
            {
                return;
            }

            var errorCells = Sections[0].Cells;

            var errorCell = errorCells.FirstOrDefault(cell => cell is ErrorCellViewModel);
            if (errorCell != null)
            {
                // An existing error cell gets the new text, or is removed when the message is null
                // or empty.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    (errorCell as ErrorCellViewModel).Error = errorMessage;
                }
                else
                {
                    errorCells.Remove(errorCell);
                }
            }
            else if (errorMessage != null)
            {
                // Section 0 is cleared first, so the prompt text cell is replaced by the error
                // cell.
                errorCells.Clear();
                errorCells.Add(new ErrorCellViewModel(errorMessage));
            }
            ShowSections();
        }

        /// <summary>
        /// Each call rebuilds the two sections, replacing any previously built ones.
        /// </summary>
        private void InitView()
        {
            if (ViewModels == null)
            {
                ViewModels = new List<List<BaseCellViewModel>>();
            }
            else
            {
                ViewModels.Clear();
            }

            var cells = new List<BaseCellViewModel>();
            // A NovaPro app asks for the meter password; every other device type shows the connect
            // prompt.
            if(AddDeviceSingleton.Instance.DeviceTypeApp == DeviceType.NovaPro)
            {
                cells.Add(new LocalizedTextCellViewModel(localizedTextKey: "ThePasswordForTheMeter", hideSeparator: true));
            }
            else
            {
                cells.Add(new LocalizedTextCellViewModel(localizedTextKey: "DoYouWantToConnectTheBluemeter", hideSeparator: true));
            }
            ViewModels.Add(cells);

            cells = new List<BaseCellViewModel>();
            // No device leaves this section empty. A device that is not selected gets a blank
            // password cell. A selected device gets its stored password, an alias header and a
            // name entry filled from the model.
            if (_selectedDevice != null)
            {
                if (!_deviceSelected)
                {
                    cells.Add(new PasswordCellViewModel());
                }
                else
                {
                    cells.Add(new PasswordCellViewModel { Text = _selectedDevice.Model.Password });
                    cells.Add(new HeaderCellViewModel(localizedHederTextKey: "Alias"));
                    cells.Add(new EntryCellViewModel(null, Localization.Load().Get("PleseEnterANick")) { Value = _selectedDevice.Model.Name });
                }
            }
            ViewModels.Add(cells);
            ShowSections();
        }

        /// <summary>
        /// The empty override means the base ViewDisappearing is not run for this screen.
        /// </summary>
        public override void ViewDisappearing()
        {
        }
    }
}
