/*
 * Implements the device service over the API's devices client and the Bluetooth scanner singleton.
 * Listing, saving and updating each run through AttemptRefreshTokenWrapper, which refreshes the
 * token once after an unauthorized error and retries. Listing either fetches the list and caches
 * it under KeyDevices, or reads the cached copy. The peripheral methods work on
 * BleScannerService.Instance.Peripherals, copying entries out or writing a password back to the
 * entry with a matching Uuid.
 */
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
using Microsoft.Extensions.Caching.Memory;
using ShinyCoreBluetooth;
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// Loads the user's devices and keeps the list cached.
    /// </summary>
    public class DevicesService : BaseService, IDevicesService
    {
        readonly IRalmevikApi _ralmevikApi;
        readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// rootStore and memoryCache are handed to BaseService; only the API and the authentication
        /// service are kept here.
        /// </summary>
        public DevicesService(IRalmevikApi ralmevikApi, IAuthenticationService authenticationService, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
            _authenticationService = authenticationService;
        }

        public async Task<List<Device>> GetDeviceListAsync(System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            return await AttemptRefreshTokenWrapper(async () =>
            {
                var deviceLastCache = _ralmevikApi.GetCacheTime<Device[]>();

                // DateTime.Today is midnight of the current day, so a cache time from any earlier
                // day falls into the fetch-and-save branch. For example, a cache time of yesterday
                // 18:00 is at or before today 00:00. That branch is also taken whenever
                // HasCacheExpired returns false. The else branch runs only when the cache time is
                // after today's midnight and the cache has expired.
                if (deviceLastCache <= DateTime.Today ||
                    !_ralmevikApi.HasCacheExpired<Device[]>())
                {
                    var devices = await _ralmevikApi.DevicesClient.GetDeviceListAsync(token);

                    // Caches the fresh list under KeyDevices with an expiry of
                    // CommonConstants.ExpireDay days.
                    devices.Save(CommonConstants.KeyDevices, TimeSpan.FromDays(CommonConstants.ExpireDay));

                    return devices;
                }
                else
                {
                    // The cached path still fetches the list and then reads the copy held in the
                    // cache.
                    var devices = new List<Device>((await _ralmevikApi.DevicesClient.GetDeviceListAsync(token)).GetFromCache());

                    // The caller gets a new List instance, but the Device objects in it are the
                    // same references that GetFromCache returned.
                    return devices;
                }
            }, token);
        }

        public async Task<Device> SaveDeviceAsync(Device device, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            return await AttemptRefreshTokenWrapper(() =>
            {
                return _ralmevikApi.DevicesClient.SaveDeviceAsync(device, token);
            }, token);
        }

        public async Task<Device> UpdateDeviceAsync(Device device, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            var deviceSync = await AttemptRefreshTokenWrapper(() =>
            {
                return _ralmevikApi.DevicesClient.UpdateDeviceAsync(device, token);
            }, token);

            return deviceSync;
        }

        /// <summary>
        /// The meters the Bluetooth scans have found so far.
        /// </summary>
        public Task<List<DiscoveredBlePeripherals>> GetPeripherals()
        {
            // Each scanner entry becomes a new object that carries only Name, Uuid and Password;
            // BleFramwork, Guid and selected keep their defaults. The snapshot is taken
            // synchronously and wrapped in a completed task.
            return Task.FromResult(BleScannerService.Instance.Peripherals.Select(p => new DiscoveredBlePeripherals { Name = p.Name, Uuid = p.Uuid, Password = p.Password }).ToList());
        }

        public Task UpdatePeripheralPassword(DiscoveredBlePeripherals peripheral, string password)
        {
            // The peripherals from GetPeripherals are separate copies, so the password is also
            // written to the scanner entry with the same Uuid. If no entry matches, only the
            // passed object changes.
            peripheral.Password = password;
            var meter = BleScannerService.Instance.Peripherals.FirstOrDefault(p => p.Uuid == peripheral.Uuid);
            if (meter != null)
            {
                meter.Password = password;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Registers a found meter as one of the member's devices, under the name the user gave it.
        /// </summary>
        public Task AddDevicesAllowed(DiscoveredBlePeripherals peripheral)
        {
            // Name fills both name fields, and Uuid fills both UUID and Device_Serial. Going
            // through SaveDeviceAsync gives it the same token-refresh retry.
            return SaveDeviceAsync(new Device { DeviceName = peripheral.Name, DeviceFriendlyName = peripheral.Name, UUID = peripheral.Uuid, Device_Serial = peripheral.Uuid });
        }

        /// <summary>
        /// A call refused as unauthorized is made once more after the session's token is refreshed.
        /// </summary>
        async Task<T> AttemptRefreshTokenWrapper<T>(Func<Task<T>> call, System.Threading.CancellationToken token)
        {
            try
            {
                // There is only one retry. If the second call throws, even with another
                // UnauthorizedException, the exception propagates, and other exception types are
                // never caught here.
                return await call();
            }
            catch (UnauthorizedException)
            {
                // If the refresh fails, its exception propagates and the call is not retried.
                await _authenticationService.RefreshTokenAsync(token);
                return await call();
            }
        }
    }
}
