using Android.Content;
using Java.Security;
using Javax.Crypto.Spec;
using WeakReference = System.WeakReference;
using Ralmevik.Core.Interfaces;
using Ralmevik.Shared;
using System;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using System.Threading.Tasks;
using JavaIOException = Java.IO.IOException;
using JavaException = Java.Lang.Exception;
using System.IO;

namespace Ralmevik.Droid.Services
{
    /// <summary>
    /// Implements a persisted cache using Javas KeyStore
    /// </summary>
    public class KeystoreService : ISecureStore
    {
        #region Private Variables
        private const string STORE_NAME = "WWS.Securestore";
        private static readonly char[] _password = "KEYSTORE_PASSWORD_PLACEHOLDER".ToCharArray();
        private readonly WeakReference<Context> _context;
        private readonly KeyStore _keystoreInstance;
        /// <summary>
        /// Reads may overlap each other, while writes exclude both reads and other writes.
        /// </summary>
        private readonly ReaderWriterLockSlim _padlock = new ReaderWriterLockSlim();
        /// <summary>
        /// This is static so that every instance writes the same file one at a time.
        /// </summary>
        private static readonly object _fileLock = new object();
        private KeyStore.IProtectionParameter _protectionParameter = new KeyStore.PasswordProtection(_password);
        #endregion

        #region Constructor
        public KeystoreService(Context ctx)
        {
            _context = new WeakReference<Context>(ctx);

            _keystoreInstance = KeyStore.GetInstance(KeyStore.DefaultType);

            // Holding the write lock keeps other calls out until the store has been loaded.
            _padlock.EnterWriteLock();
            try
            {
                using (var stream = ctx.OpenFileInput(STORE_NAME))
                {
                    _keystoreInstance.Load(stream, _password);
                }
            }
            catch (Java.IO.FileNotFoundException)
            {
                // A missing or empty file starts an empty store.
                _keystoreInstance.Load(null, _password);
                Commit();
            }
            catch (Java.IO.EOFException)
            {
                _keystoreInstance.Load(null, _password);
                Commit();
            }
            catch (JavaIOException)
            {
                // So does a corrupt or unreadable one, which the empty store replaces on disk.
                _keystoreInstance.Load(null, _password);
                Commit();
            }
            finally
            {
                _padlock.ExitWriteLock();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the item in the secure storage.
        /// </summary>
        /// <param name="alias">The key to use to store the item.</param>
        /// <param name="item">The value to store.</param>
        public bool Store(string alias, object item)
        {
            var success = true;

            _padlock.EnterWriteLock();
            try
            {
                //Serialize the item and convert to byte array
                var jsonItem = JsonConvert.SerializeObject(item);
                // The value is stored as the raw bytes of its JSON form inside a secret key entry,
                // which makes any serialisable object storable.
                var data = Encoding.UTF8.GetBytes(jsonItem);

                //Create the key entry.
                var secretKey = new Javax.Crypto.Spec.SecretKeySpec(data, "RAW");

                //Store the key entry in the key store
                var keyStoreEntry = new KeyStore.SecretKeyEntry(secretKey);
                _keystoreInstance.SetEntry(alias, keyStoreEntry, _protectionParameter);

                //Flush the changes to disk.
                Commit();
            }
            catch
            {
                // Any failure, including a value that cannot be serialised, gives false rather
                // than an exception.
                success = false;
            }
            finally
            {
                _padlock.ExitWriteLock();
            }

            return success;
        }

        /// <summary>
        /// Stores the item in the secure storage.
        /// </summary>
        /// <param name="key">The key to use to store the item.</param>
        /// <param name="item">The value to store.</param>
        public Task<bool> StoreAsync(string key, object item)
        {
            return Task.Run(() =>
            {
                return Store(key, item);
            });
        }

        /// <summary>
        /// Retrieves the item from cache with the asked key.
        /// </summary>
        /// <returns>Stored object.</returns>
        /// <typeparam name="T">Type of stored object</typeparam>
        /// <param name="key">Unique key identify.</param>
        public Task<T> RetrieveAsync<T>(string key) where T : new()
        {
            return Task.Run(() =>
            {
                return Retrieve<T>(key);
            });
        }

        /// <summary>
        /// Returns default(T) when the key is absent or holds no data.
        /// </summary>
        public T Retrieve<T>(string key) where T : new()
        {
            var value = default(T);
            var removeEntry = false;

            _padlock.EnterReadLock();
            try
            {
                if (_keystoreInstance.ContainsAlias(key))
                {
                    var secretKeyEntry = _keystoreInstance.GetEntry(key, _protectionParameter) as KeyStore.SecretKeyEntry;
                    var secretKey = secretKeyEntry.SecretKey;
                    if (secretKey == null)
                    {
                        return value;
                    }
                    var secretData = secretKey.GetEncoded();
                    value = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(secretData));
                }
            }
            catch (Exception)
            {
                // If there was an error retrieving the data, re-set the data
                removeEntry = true;
            }
            finally
            {
                _padlock.ExitReadLock();
            }

            if (removeEntry)
            {
                // This runs outside the read lock, because a ReaderWriterLockSlim cannot take a
                // write lock while the same thread holds a read lock.
                Remove(key);
            }

            return value;
        }

        /// <summary>
        /// Removes the item in the secure storage.
        /// </summary>
        /// <param name="key">The item to remove.</param>
        public bool Remove(string key)
        {
            _padlock.EnterWriteLock();
            try
            {
                _keystoreInstance.DeleteEntry(key);
                Commit();
                return true;
            }
            finally
            {
                _padlock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes the item in the secure storage.
        /// </summary>
        /// <param name="key">The item to remove.</param>
        public async Task<bool> RemoveAsync(string key)
        {
            return await Task.Run(() =>
            {
                return Remove(key);
            });
        }

        /// <summary>
        /// Writes synchronously while the caller holds the write lock; its exceptions reach the caller.
        /// </summary>
        private void Commit()
        {
            // The context is held weakly, so if it has been collected the write is skipped.
            if (!_context.TryGetTarget(out Context context))
            {
                return;
            }

            lock (_fileLock)
            {
                // Save the store to disk
                using (Stream stream = context.OpenFileOutput(STORE_NAME, FileCreationMode.Private))
                {
                    _keystoreInstance.Store(stream, _password);
                }
            }
        }
        #endregion
    }
}
