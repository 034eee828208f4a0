/*
 * Adapts ISecureStore to the ISecureStorageProvider interface. Each call is passed straight
 * through with the same key and value, and no logic is added.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.SAL;
using Xamarin.Essentials;


namespace Ralmevik
{
    public class SecureStoreUtility : ISecureStorageProvider
    {
        readonly ILogger _logger;
        readonly ISecureStore _secureStore;
        IPlatformService _platformService;

        public SecureStoreUtility(ILogger logger, ISecureStore secureStore, IPlatformService platformService)
        {
            _logger = logger;
            _secureStore = secureStore;
            _platformService = platformService;
        }

        public Task<bool> RemoveAsync(string key)
        {
            return _secureStore.RemoveAsync(key);
        }

        /// <summary>
        /// These two methods are implemented explicitly, so they are reachable only through an
        /// ISecureStorageProvider reference, not through a SecureStoreUtility variable.
        /// </summary>
        Task<T> ISecureStorageProvider.RetrieveAsync<T>(string key)
        {
            return _secureStore.RetrieveAsync<T>(key);
        }

        Task ISecureStorageProvider.StoreAsync(string key, object value)
        {
            return _secureStore.StoreAsync(key, value);
        }

        private bool IsIOSAndIsSimulator => DeviceInfoHelper.Platform == DevicePlatform.iOS && DeviceInfoHelper.IsSimulator;

        /// <summary>
        /// This is the synchronous read. It returns whatever the underlying store gives for the
        /// key.
        /// </summary>
        public T Retrieve<T>(string key) where T : new()
        {
            return _secureStore.Retrieve<T>(key);
        }
    }
}
