/*
 * Declares an asynchronous store that lists, upserts and deletes entities implementing
 * ICachedEntity with key type TKey.
 */
namespace Ralmevik.Core.Interfaces
{
    using Ralmevik.DTO;
    using System.Threading.Tasks;
    using System.Collections.Generic;

    /// <summary>
    /// Store of data
    /// </summary>
    public interface IStore<TEntity, TKey>
        where TEntity : ICachedEntity<TKey>
    {
        Task<List<TEntity>> GetAllAsync();

        /// <summary>
        /// Deletion is by key value.
        /// </summary>
        Task DeleteAsync(TKey entity);

        Task UpsertAsync(TEntity entity);
    }
}
