using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.SAL;
using MonkeyCache.FileStore;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// Loads the user's devices, attaches their image resources and keeps the list cached.
    /// </summary>
    public class DevicesService : BaseService, IDevicesService
    {
        readonly IRalmevikApi _ralmevikApi;

        public async Task<List<Device>> GetDeviceListAsync(System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            return await AttemptRefreshTokenWrapper(async () =>
            {
                // When the device list was cached today or later and that cache has not expired,
                // the stored copy is used. Otherwise the list is fetched fresh and the cache is
                // rewritten.
                var deviceLastCache = _ralmevikApi.GetCacheTime<Device[]>();

                if (deviceLastCache <= DateTime.Today ||
                    !_ralmevikApi.HasCacheExpired<Device[]>())
                {
                    var devices = await _ralmevikApi.GetDevices(token);

                    // Resources are optional. If they come back null, the devices are saved
                    // without any.
                    var deviceResources = await _ralmevikApi.GetDeviceResources(token: token);

                    if (deviceResources != null)
                    {
                        // A resource matches a device only when both LpModel and Revision are
                        // equal. A device with no match gets a null DeviceResource.
                        var deviceImages = deviceResources.Where(r => devices.Any(d => d.LpModel == r.LpModel && d.Revision == r.Revision)).ToList();

                        devices.ForEach(d =>
                        {
                            d.DeviceResource = deviceImages?
                                .FirstOrDefault(a => (a.LpModel == d.LpModel && a.Revision == d.Revision));
                        });
                    }

                    // The list is saved under the devices key and expires after ExpireDay days.
                    devices.Save(CommonConstants.KeyDevices, TimeSpan.FromDays(CommonConstants.ExpireDay));

                    return devices;
                }
                else
                {
                    // The cached path still calls GetDevices and then reads the copy held in the
                    // cache.
                    var devices = new List<Device>((await _ralmevikApi.GetDevices(token)).GetFromCache());

                    return devices;
                }
            }, token);
        }

        public async Task<Device> SaveDeviceAsync(Device device, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            // The add and update calls are wrapped so the request can be retried after a token
            // refresh.
            return await AttemptRefreshTokenWrapper(() =>
            {
                return _ralmevikApi.AddDeviceAsync(device, token);
            }, token);
        }

        public async Task<Device> UpdateDeviceAsync(Device device, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            var deviceSync = await AttemptRefreshTokenWrapper(() =>
            {
                return _ralmevikApi.UpdateDeviceAsync(device, token);
            }, token);

            return deviceSync;
        }
    }
}
