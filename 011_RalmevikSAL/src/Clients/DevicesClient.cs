using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Clients
{
    /// <summary>
    /// The customer's registered devices, on the BaseBoomiUrl service.
    /// </summary>
    public class DevicesClient : RalmevikClient, IDevicesClient
    {
        public DevicesClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseBoomiUrl, configuration,
            secureStorage, connectionStatusProvider)
        {
        }

        public Task<DeviceResponse> GetDeviceAsync(string deviceID, CancellationToken token = default)
        {
            return RequestDataAsync<DeviceResponse>(EndpointDefinitions.Devices, HttpMethod.Get, new[] { deviceID }, token: token);
        }

        /// <summary>
        /// A reply without a device list gives an empty list.
        /// </summary>
        public async Task<List<Device>> GetDeviceListAsync(CancellationToken token = default)
        {
            var response = await RequestDataAsync<DeviceListResponse>(EndpointDefinitions.Devices, HttpMethod.Get, token: token).ConfigureAwait(false);
            return response?.Devices ?? new List<Device>();
        }

        /// <summary>
        /// Sends no id segment; the server assigns it and returns the created device.
        /// </summary>
        public Task<Device> SaveDeviceAsync(Device device, CancellationToken token = default)
        {
            return RequestDataAsync<Device>(EndpointDefinitions.Devices, HttpMethod.Post, body: device, token: token);
        }

        public Task<Device> UpdateDeviceAsync(Device device, CancellationToken token = default)
        {
            return RequestDataAsync<Device>(EndpointDefinitions.Devices, HttpMethod.Put, new[] { device.ID }, body: device, token: token);
        }
    }
}
