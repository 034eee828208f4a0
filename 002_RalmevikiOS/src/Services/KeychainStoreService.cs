using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Foundation;
using Ralmevik.Core.Interfaces;
using Security;

namespace Ralmevik.iOS.Services
{
    public partial class KeychainStoreService : ISecureStore
    {
        private readonly object keychainLock = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeychainStoreService()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> ClearAsync(string key)
        {
            // The lock serialises all keychain access across the background tasks. The _Bkup
            // copy SetAsync writes goes too, or GetAsync would still find it.
            return await Task<bool>.Factory.StartNew(delegate()
            {
                lock (this.keychainLock)
                    return this.DeleteRecord(key) & this.DeleteRecord(key + "_Bkup");
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<T> GetAsync<T>(string key) where T : new()
        {
            return await Task<T>.Factory.StartNew(() =>
            {
                lock (this.keychainLock)
                {
                    // Reads the primary record first and falls back to the _Bkup copy. Returns
                    // default(T) when neither exists.
                    SecRecord primary = this.GetRecord(key);
                    if (primary != null)
                        return KeychainStoreService.ForDataProtectionDescrambledRecordAccess<T>(primary);
                    SecRecord backup = this.GetRecord(key + "_Bkup");
                    if (backup == null)
                        return default(T);
                    return KeychainStoreService.ForDataProtectionDescrambledRecordAccess<T>(backup);
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> SetAsync(string key, object record)
        {
            return await Task<bool>.Factory.StartNew(() =>
            {
                lock (this.keychainLock)
                {
                    // Both copies are deleted first, so an old backup never outlives a new
                    // primary. If the backup write fails, the primary is deleted as well and the
                    // method returns false, as nothing is stored.
                    this.DeleteRecord(key);
                    this.DeleteRecord(key + "_Bkup");
                    bool stored = this.UpsertRecord(key, KeychainStoreService.ForUserPresenceProtectedRecordAccess(record));
                    if (stored && !this.UpsertRecord(key + "_Bkup", KeychainStoreService.ForDataProtectionScrambledRecordAccess(record)))
                    {
                        this.DeleteRecord(key);
                        stored = false;
                    }
                    return stored;
                }
            });
        }
    }
}
