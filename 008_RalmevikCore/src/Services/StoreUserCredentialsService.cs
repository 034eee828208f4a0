/*
 * Saves, removes and reads the user's credentials in the secure store under one fixed key, keeping
 * Settings.IsStaySignedIn in step with saves and removals.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Core.Services
{
    public class StoreUserCredentialsService : IStoreUserCredentialsService
    {
        private readonly ISecureStore _secureStore;

        public StoreUserCredentialsService(ISecureStore secureStore)
        {
            _secureStore = secureStore;
        }

        /// <summary>
        /// The flag is set before the store write starts, so it stays changed even if the returned
        /// task faults.
        /// </summary>
        public Task StoreAsync(RalmevikCredentials ralmevikCredentials)
        {
            Settings.IsStaySignedIn = true;
            return _secureStore.StoreAsync("RalmevikCredentials", ralmevikCredentials);
        }

        public Task RemoveAsync()
        {
            Settings.IsStaySignedIn = false;
            return _secureStore.RemoveAsync("RalmevikCredentials");
        }

        public Task<RalmevikCredentials> GetStoredRalmevikCredentialsAsync()
        {
            return _secureStore.RetrieveAsync<RalmevikCredentials>("RalmevikCredentials");
        }
    }
}
