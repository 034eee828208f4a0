using System;
using System.Text;
using Foundation;
using Newtonsoft.Json;
using Security;

namespace Ralmevik.iOS.Services
{
    /// <summary>
    /// The keychain half of KeychainStoreService: records are generic passwords of the app's
    /// service, one account per key, holding the item as JSON. The primary copy asks for user
    /// presence; the backup copy is readable after the first unlock. The ISecureStore members
    /// go through the serialised Set/Get/Clear of the other half (the blocking ones wait on the
    /// thread pool, so a caller on the main thread does not wait on its own queue).
    /// </summary>
    public partial class KeychainStoreService
    {
        private const string ServiceName = "Ralmevik.SecureStore";

        public bool Store(string key, object item) => System.Threading.Tasks.Task.Run(() => SetAsync(key, item)).GetAwaiter().GetResult();

        public System.Threading.Tasks.Task<bool> StoreAsync(string key, object item) => SetAsync(key, item);

        public System.Threading.Tasks.Task<T> RetrieveAsync<T>(string key) where T : new() => GetAsync<T>(key);

        public T Retrieve<T>(string key) where T : new() => System.Threading.Tasks.Task.Run(() => GetAsync<T>(key)).GetAwaiter().GetResult();

        public bool Remove(string key) => System.Threading.Tasks.Task.Run(() => ClearAsync(key)).GetAwaiter().GetResult();

        public System.Threading.Tasks.Task<bool> RemoveAsync(string key) => ClearAsync(key);

        private static SecRecord Query(string key) => new SecRecord(SecKind.GenericPassword)
        {
            Service = ServiceName,
            Account = key,
        };

        private SecRecord GetRecord(string key)
        {
            var record = SecKeyChain.QueryAsRecord(Query(key), out var status);
            return status == SecStatusCode.Success ? record : null;
        }

        private bool DeleteRecord(string key)
        {
            var status = SecKeyChain.Remove(Query(key));
            return status == SecStatusCode.Success || status == SecStatusCode.ItemNotFound;
        }

        private bool UpsertRecord(string key, SecRecord record)
        {
            record.Service = ServiceName;
            record.Account = key;
            var status = SecKeyChain.Add(record);
            if (status == SecStatusCode.DuplicateItem)
                status = SecKeyChain.Update(Query(key), record);
            return status == SecStatusCode.Success;
        }

        private static NSData ToData(object item)
            => NSData.FromArray(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(item)));

        /// <summary>The primary copy: only readable while the user is present on an unlocked device.</summary>
        private static SecRecord ForUserPresenceProtectedRecordAccess(object item) => new SecRecord(SecKind.GenericPassword)
        {
            ValueData = ToData(item),
            Accessible = SecAccessible.WhenPasscodeSetThisDeviceOnly,
            AccessControl = new SecAccessControl(SecAccessible.WhenPasscodeSetThisDeviceOnly, SecAccessControlCreateFlags.UserPresence),
        };

        /// <summary>The backup copy: under the keychain's data protection after the first unlock.</summary>
        private static SecRecord ForDataProtectionScrambledRecordAccess(object item) => new SecRecord(SecKind.GenericPassword)
        {
            ValueData = ToData(item),
            Accessible = SecAccessible.AfterFirstUnlockThisDeviceOnly,
        };

        /// <summary>The item a record holds, or default(T) when it holds none.</summary>
        private static T ForDataProtectionDescrambledRecordAccess<T>(SecRecord record)
        {
            var bytes = record?.ValueData?.ToArray();
            if (bytes == null || bytes.Length == 0)
                return default(T);
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
        }
    }
}
