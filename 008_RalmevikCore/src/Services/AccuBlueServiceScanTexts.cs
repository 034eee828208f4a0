using System;
using Ralmevik.Core.Interfaces;
using ShinyCoreBluetooth;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// What the meter scan screen asks the tester service: its state in words, and a fresh start.
    /// </summary>
    public static class AccuBlueServiceScanTexts
    {
        /// <summary>Drops what the last connection left, so a new scan starts clean.</summary>
        public static void Restore(this IAccuBlueService service)
        {
            service.ClearConnection();
            service.Purge();
        }

        public static string ScanProgressText(this IAccuBlueService service) => StatusTextTuple(service, service.Status).Item2;

        /// <summary>(headline, detail) for a status.</summary>
        public static Tuple<string, string> StatusTextTuple(this IAccuBlueService service, AccuBlueServiceStatus status)
        {
            var texts = Localization.Load();
            switch (status)
            {
                case AccuBlueServiceStatus.Scanning:
                case AccuBlueServiceStatus.DeviceBlueScanning:
                    return Tuple.Create(texts.ScanningFor + " " + texts.Device + "\u2026", texts.PleaseStayNear);
                case AccuBlueServiceStatus.Disconnected:
                    return Tuple.Create(texts.ScanningFailed, texts.ConnectDevice);
                default:
                    return Tuple.Create(string.Empty, string.Empty);
            }
        }

        /// <summary>The simulation's meter counts as found and connected.</summary>
        public static void SimulateAccuBlueConnected(this IAccuBlueService service) => BleScannerService.Instance.SimulateAccuBlueFound();
    }
}
