// Stand-in for ShinyCoreBluetooth's scanner and calibration services: a scan runs Shiny's BLE
// scan for the given time and keeps the meters whose name matches the family; the device
// stand-in has no radio, so none is found.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Shiny;
using Shiny.BluetoothLE;
using ShinyCoreBluetooth.Core.Models;

namespace ShinyCoreBluetooth
{
    public class BleScannerService
    {
        public static BleScannerService Instance { get; } = new BleScannerService();

        public List<BlePeripheral> Peripherals { get; } = new List<BlePeripheral>();

        /// <summary>The last failure of a scan, null while there is none.</summary>
        public Exception DeviceError { get; private set; }

        /// <summary>
        /// Scans for up to timeoutMs for meters whose name holds the family name (or the name
        /// given); what is found is added to Peripherals.
        /// </summary>
        public async Task StartScan(AccuBleType type, int timeoutMs, string name = null)
        {
            DeviceError = null;
            var wanted = name ?? type?.DeviceTypeName ?? string.Empty;
            try
            {
                var manager = ShinyHost.Resolve<IBleManager>();
                var found = manager == null ? new List<BlePeripheral>() : await manager.Scan()
                    .Where(r => r.Peripheral.Name != null && r.Peripheral.Name.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0)
                    .TakeUntil(DateTimeOffset.Now.AddMilliseconds(timeoutMs))
                    .Select(r => new BlePeripheral { Uuid = r.Peripheral.Uuid, Name = r.Peripheral.Name })
                    .ToList()
                    .Select(l => l.ToList());
                foreach (var peripheral in found.Where(p => Peripherals.All(k => k.Uuid != p.Uuid)))
                    Peripherals.Add(peripheral);
            }
            catch (Exception ex)
            {
                DeviceError = ex;
            }
        }

        /// <summary>Marks the simulated meter's data as calibrated.</summary>
        public void SimulateDataCalibrated() => BleCalibrationService.Instance.ReadyToStartCalibration = true;

        /// <summary>Adds the simulated meter as found.</summary>
        public void SimulateAccuBlueFound()
        {
            if (Peripherals.All(p => p.Uuid != "simulated"))
                Peripherals.Add(new BlePeripheral { Uuid = "simulated", Name = "BlueMeter Simulation" });
        }
    }

    public class BleCalibrationService
    {
        public static BleCalibrationService Instance { get; } = new BleCalibrationService();

        /// <summary>True once a found meter can be calibrated, until the calibration ends.</summary>
        public bool ReadyToStartCalibration { get; set; }

        public void CancelCalibration() => ReadyToStartCalibration = false;
    }
}
