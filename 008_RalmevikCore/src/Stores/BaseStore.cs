/*
 * Keeps entities of one type in Akavache's LocalMachine blob cache and announces each change
 * through the message hub. Keys are built from the store name and the entity id. Subclasses supply
 * only CreateMessage, which wraps the affected entities in a typed message for each upsert, delete
 * or clear. A lookup of a missing key yields default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akavache;
using Microsoft.Extensions.Caching.Memory;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Ralmevik.DTO;

namespace Ralmevik.Core.Stores
{
  public abstract class BaseStore<TEntity, TKey> : IStore<TEntity, TKey> where TEntity : ICachedEntity<TKey>
  {
    private readonly ILogger _logger;
    private string _storeName;

    protected readonly IMessageHub Messenger;

    /// <summary>
    /// The name defaults to the concrete subclass's type name and is computed once. Keys are built
    /// from it, so renaming a store leaves the entries saved under the old name unreachable through
    /// GetById.
    /// </summary>
    protected virtual string StoreName => _storeName ??= GetType().Name;

    protected BaseStore(ILogger logger, IMessageHub messenger)
    {
      _logger = logger;
      Messenger = messenger;
    }

    /// <summary>
    /// For example, MaintenanceReminderStore with id "abc" gives the key
    /// "MaintenanceReminderStore-abc".
    /// </summary>
    protected string GetKey(TKey key) => $"{StoreName}-{key}";

    public async Task DeleteAsync(TKey id)
    {
      try
      {
        var key = GetKey(id);
        // The entity is read before it is invalidated so the Delete message can carry it. A
        // missing key throws here, which skips both invalidation and publishing; the failure is
        // only logged.
        var obj = await BlobCache.LocalMachine.GetObject<TEntity>(key);
        await BlobCache.LocalMachine.Invalidate(key);

        Messenger.Publish(CreateMessage(StoreEventType.Delete, new[] { obj }));
      }
      catch (KeyNotFoundException)
      {
        _logger.Debug(StoreName, $"Unable to invalidate object for key {id}");
      }
    }
    public Task<TEntity> GetById(TKey id)
    {
      var key = GetKey(id);
      return GetByKey(key);
    }

    protected async Task<TEntity> GetByKey(string key)
    {
      try
      {
        return await BlobCache.LocalMachine.GetObject<TEntity>(key);
      }
      catch (KeyNotFoundException)
      {
        return default;
      }
    }

    public async Task ClearCacheAsync()
    {
      try
      {
        await BlobCache.LocalMachine.InvalidateAllObjects<TEntity>();

        // A clear publishes Delete with null Data, unlike a single delete, which carries the
        // removed entity.
        var message = CreateMessage(StoreEventType.Delete, null);
        Messenger.Publish(message, message.GetType());
      }
      catch (KeyNotFoundException)
      {
        _logger.Debug(StoreName, $"Unable to invalidate objects for type {typeof(TEntity).Name}");
      }
    }

    public async Task<List<TEntity>> GetAllAsync()
    {
      var items = await BlobCache.LocalMachine.GetAllObjects<TEntity>();

      // A null result from the cache becomes an empty list, so callers never receive null.
      return (items ?? new List<TEntity>()).ToList();
    }

    protected abstract StoreEventMessage<TEntity> CreateMessage(StoreEventType evnt, IEnumerable<TEntity> data);

    public virtual async Task UpsertAsync(TEntity entity)
    {
      var id = entity.Id;
      var key = GetKey(id);

      // The timestamp is set before insertion so the stored entry records the time of this upsert.
      entity.DateLastCached = DateTime.UtcNow;

      // Inserting under an existing key replaces the entry, so this call handles both new and
      // updated entities.
      await BlobCache.LocalMachine.InsertObject(key, entity);

      var message = CreateMessage(StoreEventType.Upsert, new[] { entity });
      Messenger.Publish(message, message.GetType());
    }
  }
}
