/*
 * Drives the Bluetooth scan screen for one device type, using the BleFramwork parameter received
 * in Prepare. Prepare stores the parameter and sets the initial texts through Init. ViewCreated
 * registers the screen as the AccuBlueService status handler and starts a scan chosen by the
 * device type name. The service then calls back with progress, status changes and failures.
 * Connected statuses hand control to ActivateCalibrationProcess. Failures either show a
 * device-specific error or offer a retry that starts the same scan again. ViewDestroy unregisters
 * the handler and cancels a pending calibration.
 */
using System;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using ShinyCoreBluetooth;
using ShinyCoreBluetooth.Core.Models;
using BleFramwork = ShinyCoreBluetooth.Core.Models.BleFramwork;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class BleScanProgressViewModel : BaseListViewModel<BleFramwork>, IAccuBlueStatusHandler
    {
        /// <summary>
        /// Set once in Prepare; every scan start, retry and error branch reads it, so a null value
        /// disables scanning and retry.
        /// </summary>
        private BleFramwork _parameter;

        public BleScanProgressViewModel(IAggregatedServices services) : base(services) { }

        public string PleaseStayNearText { get; } = Localization.Load().PleaseStayNear;

        private string _deviceTypeName;
        public string DeviceTypeName
        {
            get => _deviceTypeName;
            set
            {
                _deviceTypeName = value;
                RaisePropertyChanged(nameof(DeviceTypeName));
            }
        }

        private double _scanProgress;
        public double ScanProgress
        {
            get => _scanProgress;
            set
            {
                _scanProgress = value;
                RaisePropertyChanged(nameof(ScanProgress));
            }
        }

        private string _scanProgressText;
        public string ScanProgressText
        {
            get => _scanProgressText;
            set
            {
                _scanProgressText = value;
                RaisePropertyChanged(nameof(ScanProgressText));
            }
        }

        private string _scanningText;
        public string ScanningText
        {
            get => _scanningText;
            set
            {
                _scanningText = value;
                RaisePropertyChanged(nameof(ScanningText));
            }
        }

        private IMvxAsyncCommand _backCommand;
        public IMvxAsyncCommand BackCommand
        {
            get
            {
                return _backCommand ?? (_backCommand = new MvxAsyncCommand(async () =>
                {

                    // Back closes the screen only when no peripherals are stored; otherwise the
                    // command does nothing.
                    var otherArray = await Mvx.IoCProvider.Resolve<IDevicesService>().GetPeripherals();
                    if (otherArray != null && otherArray.Count > 0)
                    {
                        return;
                    }
                    await NavigationService.Close(this);

                }));
            }
        }

        private void Init()
        {
            // A non-null Type selects named device text; otherwise the simulation text is shown.
            if (_parameter.Type != null)
            {

                // Data is read as AccuBleType. An unknown name falls back to the generic Device
                // label.
                switch ((_parameter.Data as AccuBleType).DeviceTypeName)
                {
                    case "BlueMeter":
                        DeviceTypeName = Localization.Load().Bluemeter;
                        break;
                    case "NovaMax":
                        DeviceTypeName = Localization.Load().NovaMax;
                        break;
                    case "NovaPro":
                        DeviceTypeName = Localization.Load().NovaPro;
                        break;
                    default:
                        DeviceTypeName = Localization.Load().Device;
                        break;
                }
                ScanProgress = 0;
                // For example, "NovaMax" gives the localized ScanningFor text, a space, the
                // NovaMax label and an ellipsis.
                ScanProgressText = Localization.Load().ScanningFor + " " + _deviceTypeName + "\u2026";
                // Both labels start with the same text until status callbacks split them.
                ScanningText = _scanProgressText;
            }
            else if (_parameter.Type == null && _parameter.Data is AccuBleType)
            {
                ScanProgress = 0;
                ScanProgressText = Localization.Load().ScanningForSimulation;
                ScanningText = _scanProgressText;
            }
            else
            {
                ScanProgress = 0;
                ScanProgressText = Localization.Load().ScanningForSimulation;
                ScanningText = _scanProgressText;
                // With no Type and Data that is not an AccuBleType, simulated calibration,
                // connection and found events are triggered instead of a real scan.
                BleScannerService.Instance.SimulateDataCalibrated();
                AccuBlueService.SimulateAccuBlueConnected();
                BleScannerService.Instance.SimulateAccuBlueFound();
            }
        }

        public override async void ViewCreated()
        {
            base.ViewCreated();
            // Registration comes before the scan starts, so status and progress callbacks from
            // that scan reach this screen.
            AccuBlueService.RegisterHandler(this);
            if (_parameter != null)
            {
                // With a Type, the service is restored first, and the NovaMax and NovaPro scans
                // also pass the device name. Each device type gets its own numeric scan argument.
                // Unknown names start no scan.
                if (_parameter.Type != null && _parameter.Data is AccuBleType)
                {
                    AccuBlueService.Restore();
                    switch ((_parameter.Data as AccuBleType).DeviceTypeName)
                    {
                        case "BlueMeter":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 50000);
                            break;
                        case "NovaMax":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 80000,"NovaMax");
                            break;
                        case "NovaPro":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 60000,"NovaPro");
                            break;
                        default:
                            break;
                    }
                }
                else if (_parameter.Data is AccuBleType)
                {
                    // Without a Type, the scan starts with no restore and no device name argument.
                    // Data that is not an AccuBleType starts nothing.
                    switch ((_parameter.Data as AccuBleType).DeviceTypeName)
                    {
                        case "BlueMeter":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 50000);
                            break;
                        case "NovaMax":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 80000);
                            break;
                        case "NovaPro":
                            await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 60000);
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // The null-conditional call lets teardown proceed even when the service is
            // unavailable.
            AccuBlueService?.UnregisterHandler(this);
            // Calibration is cancelled only if it had reached the ready state.
            if (BleCalibrationService.Instance.ReadyToStartCalibration)
            {
                BleCalibrationService.Instance.CancelCalibration();
            }
        }

        public async void OnProgressUpdate(double progress)
        {
            try
            {
                // Errors while updating the bound values are written to the console rather than
                // passed back to the service.
                ScanProgress = progress;
                ScanProgressText = AccuBlueService.ScanProgressText();
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        public void OnStatusChanged(AccuBlueServiceStatus status)
        {
            try
            {
                // The service supplies both texts: Item1 goes to the scanning label and Item2 to
                // the progress label.
                var statusTuple = AccuBlueService.StatusTextTuple(status);
                ScanningText = statusTuple.Item1;
                ScanProgressText = statusTuple.Item2;

                // These three calibration states mean the meter is connected. The labels are
                // cleared and the calibration process takes over.
                bool isConnected = status == AccuBlueServiceStatus.NoCalibrationCodeGiven ||
                                   status == AccuBlueServiceStatus.WaitingForCalibrationCode ||
                                   status == AccuBlueServiceStatus.CalibrationSuccessful;
                if (isConnected)
                {
                    ScanningText = "";
                    ScanProgressText = "";
                    ScanOver();
                }
                else if (status == AccuBlueServiceStatus.DeviceBlueScanning)
                {
                    ScanningText = "";
                    ScanProgressText = Localization.Load().ConnectDevice;
                }

            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private async void ScanOver()
        {
            // The handoff runs as async void, so OnStatusChanged returns without waiting for it.
            await ActivateCalibrationProcess.Instance.ScanBleSuccessful();
        }

        public void OnTestFailure(AccuBlueError error)
        {
            try
            {
                ScanningText = "";
                ScanProgressText = "";

                // The numeric error code is mapped to a message key. A non-empty key shows that
                // device error, and its task is not awaited.
                string key = ActivateCalibrationProcess.Instance.GetParentControlKeyForBleCode((int)error);
                if (!string.IsNullOrEmpty(key))
                {
                    _ = ViewModelHelper.HandleDeviceError(BleScannerService.Instance.DeviceError, key);
                }
                else
                {
                    // An unmapped code falls back to the generic failure flow, which offers a
                    // retry when a parameter is present.
                    OnCalibrationError(false);
                }
            }
            catch (Exception ex)
            {
                // Any exception while showing the error also falls back to the generic failure
                // flow, so the user still gets a dialog.
                OnCalibrationError(false);
                Console.WriteLine($"Error while showing error {ex}");
            }
        }

        /// <summary>
        /// A scan gives no test results, so none is taken.
        /// </summary>
        public bool OnResultsReceived(AccuBlueResult result) => false;

        public override void Prepare(BleFramwork parameter)
        {
            try
            {
                // The parameter is stored before Init because Init reads it. A null parameter
                // skips Init, so the texts keep their defaults.
                _parameter = parameter;
            }
            catch (Exception)
            {
                _parameter = null;
            }
            if (_parameter != null)
            {
                Init();
            }
        }

        private async void ShowRetry()
        {
            // The handler stays registered, so a retried scan still reports to this screen.
            var retry = await DialogService.Instance.ShowPopup(Localization.Load().FailedToCalibrate, Localization.Load().CalibrationFailedMessage, Localization.Load().Retry, Localization.Load().Cancel, false);

            if (retry)
            {
                if (_parameter != null)
                {
                    // Retrying repeats the scan start from ViewCreated, including the restore and
                    // device name argument when a Type is set.
                    if (_parameter.Type != null && _parameter.Data is AccuBleType)
                    {
                        AccuBlueService.Restore();
                        switch ((_parameter.Data as AccuBleType).DeviceTypeName)
                        {
                            case "BlueMeter":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 50000);
                                break;
                            case "NovaMax":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 80000, "NovaMax");
                                break;
                            case "NovaPro":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 60000, "NovaPro");
                                break;
                            default:
                                break;
                        }
                    }
                    else if (_parameter.Data is AccuBleType)
                    {
                        switch ((_parameter.Data as AccuBleType).DeviceTypeName)
                        {
                            case "BlueMeter":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 50000);
                                break;
                            case "NovaMax":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 80000);
                                break;
                            case "NovaPro":
                                await BleScannerService.Instance.StartScan((_parameter.Data as AccuBleType), 60000);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // Declining the retry leaves the scan screen for the pool tab.
                await NavigationService.Navigate<MyPoolTabViewModel>();
            }
        }

        public async void OnCalibrationError(bool isTestNotCompleteException)
        {
            if (isTestNotCompleteException)
            {
                // This is called when the app is not sure if the test has completed or not. There is a small chance
                // that the test has completed, and then there is a network error.
                var cancel = await DialogService.Instance.ShowPopup(Localization.Load().CouldNotReachTheBluemeter,
                                                                    Localization.Load().ScanningFailed, Localization.Load().Retry, Localization.Load().Continue);
                // A true popup result closes only this screen; any other result goes to the pool
                // tab.
                if (cancel)
                {
                    await NavigationService.Close(this);
                }
                else
                {
                    await NavigationService.Navigate<MyPoolTabViewModel>();
                }
            }
            else if (_parameter != null)
            {
                // With a parameter, the retry popup lets the same scan start again.
                ShowRetry();
            }
            else
            {
                // With no parameter there is nothing to rescan, so navigation pops back to the
                // root.
                await NavigationService.ChangePresentation(new MvvmCross.Presenters.Hints.MvxPopToRootPresentationHint());
            }
        }
    }
}
