/*
 * Contract for reading, listing, creating and updating Device records asynchronously. Each call
 * takes an optional cancellation token.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;

namespace Ralmevik.SAL.Interfaces
{
    public interface IDevicesClient
    {
        /// <summary>
        /// The single lookup by ID returns a DeviceResponse wrapper, while the list and write calls
        /// return Device objects directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<DeviceResponse> GetDeviceAsync(string deviceID, CancellationToken token = default);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<Device>> GetDeviceListAsync(CancellationToken token = default);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<Device> SaveDeviceAsync(Device device, CancellationToken token = default);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<Device> UpdateDeviceAsync(Device device, CancellationToken token = default);
    }
}
