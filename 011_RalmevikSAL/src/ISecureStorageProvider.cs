/*
 * Async and sync key-value storage for values kept by key, with typed reads and a remove call that
 * reports a bool.
 */
namespace Ralmevik.SAL
{
    using System.Threading.Tasks;

    public interface ISecureStorageProvider
    {
        Task StoreAsync(string key, object value);

        /// <summary>
        /// The new() constraint limits T to types with a parameterless constructor.
        /// </summary>
        Task<T> RetrieveAsync<T>(string key) where T : new();

        T Retrieve<T>(string key) where T : new();

        Task<bool> RemoveAsync(string key);
    }
}
