using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using ShinyCoreBluetooth;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// The steps after a meter scan: a meter found makes it ready to calibrate, and a scan error
    /// code names the error text shown for it.
    /// </summary>
    public class ActivateCalibrationProcess
    {
        public static ActivateCalibrationProcess Instance { get; } = new ActivateCalibrationProcess();

        public Task ScanBleSuccessful()
        {
            BleCalibrationService.Instance.ReadyToStartCalibration = true;
            return Task.CompletedTask;
        }

        /// <summary>The AccuBlueError name of a known code; null for any other code.</summary>
        public string GetParentControlKeyForBleCode(int code)
            => Enum.IsDefined(typeof(AccuBlueError), code) ? ((AccuBlueError)code).ToString() : null;
    }
}
