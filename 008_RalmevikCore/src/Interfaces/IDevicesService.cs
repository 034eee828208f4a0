/*
 * Contract for the user's devices and for scanned Bluetooth meters. Listing, saving and updating
 * devices can each be cancelled. It also returns the peripherals found so far, sets a peripheral's
 * password and saves a peripheral as a device. DevicesService implements it.
 */
using Ralmevik.Core.Models;
using Ralmevik.DTO;

namespace Ralmevik.Core.Interfaces
{
    public interface IDevicesService
    {
        Task<List<Device>> GetDeviceListAsync(CancellationToken token = default(CancellationToken));
        Task<Device> SaveDeviceAsync(Device device, CancellationToken token = default(CancellationToken));
        Task<Device> UpdateDeviceAsync(Device device, CancellationToken token = default(CancellationToken));
        Task<List<DiscoveredBlePeripherals>> GetPeripherals();
        Task UpdatePeripheralPassword(DiscoveredBlePeripherals peripheral, string password);
        Task AddDevicesAllowed(DiscoveredBlePeripherals peripheral);
    }
}
