/*
 * Exposes the current session, kept in secure storage under the key "Session", and derives login
 * state and the preferred store id from it. `Session` is read from storage on every access.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;

namespace Ralmevik.Core.Services
{
    public class SessionProvider : ISessionProvider
    {
        private readonly ISecureStorageProvider _secureStore;

        public Session Session => _secureStore.Retrieve<Session>(nameof(Session));

        public bool HasSession => Session != null;

        /// <summary>
        /// Null when there is no session; then both login checks are false.
        /// </summary>
        public bool IsUserLoggedIn => Session?.Customer.AuthType == AuthTypeEnum.Registered;

        public bool IsGuestLoggedIn => Session?.Customer.AuthType == AuthTypeEnum.Guest;

        public string GetMyStoreId()
        {
            // Registered users get the customer's default pickup store and all others get the
            // stored setting; "-1" and null both become an empty string.
            var myStore = !IsUserLoggedIn ? Settings.MyStoreId : Session?.Customer?.CDefaultPickupStore;
            return myStore == "-1" ? "" : myStore ?? "";
        }

        public Task UpdateSessionCustomer(Customer customer)
        {
            // Replaces the customer on the session and writes the session back under the same key.
            Session.Customer = customer;
            return _secureStore.StoreAsync(nameof(Session), Session);
        }

        public SessionProvider(ISecureStorageProvider secureStoreageProvider)
        {
            _secureStore = secureStoreageProvider;
        }
    }
}
