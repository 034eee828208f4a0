/*
 * Stores PoolProfileIdStore entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed entities in a DefaultPoolProfileStoreMessage built with this
 * store instance.
 */
using System.Collections.Generic;
using Akavache;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Messages;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Stores
{
  public class DefaultPoolProfileStore : BaseStore<PoolProfileIdStore, string>
  {
    public DefaultPoolProfileStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<PoolProfileIdStore> CreateMessage(StoreEventType evnt, IEnumerable<PoolProfileIdStore> data) => new DefaultPoolProfileStoreMessage(this) { Event = evnt, Data = data };
  }
}
