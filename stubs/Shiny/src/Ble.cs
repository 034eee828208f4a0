// Stand-in for Shiny.BluetoothLE: the BLE client the startup registers. The device stand-in has no
// Bluetooth radio, so a scan completes without finding a device.
using System;
using System.Reactive.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Shiny.BluetoothLE;

namespace Shiny.BluetoothLE
{
    public interface IPeripheral
    {
        string Name { get; }

        string Uuid { get; }
    }

    public class ScanResult
    {
        public ScanResult(IPeripheral peripheral, int rssi)
        {
            Peripheral = peripheral;
            Rssi = rssi;
        }

        public IPeripheral Peripheral { get; }

        public int Rssi { get; }
    }

    public interface IBleManager
    {
        IObservable<ScanResult> Scan();
    }

    /// <summary>iOS Bluetooth options, kept for the platform's registration.</summary>
    public record AppleBleConfiguration(bool ShowPowerAlert = true, string RestoreIdentifier = null);

    internal sealed class DeviceBleManager : IBleManager
    {
        public IObservable<ScanResult> Scan() => Observable.Empty<ScanResult>();
    }
}

namespace Shiny
{
    public static class BleServiceCollectionExtensions
    {
        public static IServiceCollection UseBleClient(this IServiceCollection services)
        {
            services.TryAddSingleton<IBleManager, DeviceBleManager>();
            return services;
        }
    }
}
