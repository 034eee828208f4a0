namespace Ralmevik.Core.Interfaces
{
	using System.Threading.Tasks;

	/// <summary>
	/// Secure store.
	/// </summary>
	public interface ISecureStore
	{
		/// <summary>
		/// Stores the specified key and item.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="item">Item.</param>
		bool Store(string key, object item);

		/// <summary>
		/// Stores the async.
		/// </summary>
		/// <returns>The async.</returns>
		/// <param name="key">Key.</param>
		/// <param name="item">Item.</param>
		Task<bool> StoreAsync(string key, object item);

		/// <summary>
		/// Retrieves the async.
		/// </summary>
		/// <returns>The async.</returns>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		Task<T> RetrieveAsync<T>(string key) where T : new();

		/// <summary>
		/// Retrieve the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		T Retrieve<T>(string key) where T : new();

		/// <summary>
		/// Remove the specified key.
		/// </summary>
		/// <returns>The remove.</returns>
		/// <param name="key">Key.</param>
		bool Remove(string key);

		/// <summary>
		/// Removes the async.
		/// </summary>
		/// <returns>The async.</returns>
		/// <param name="key">Key.</param>
		Task<bool> RemoveAsync(string key);
    }
}
