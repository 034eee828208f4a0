/*
 * Stores WaterTestState entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed states in a WaterTestStateStoreMessage built with this store
 * instance.
 */
using System.Collections.Generic;
using Akavache;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.DTO;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Stores
{
  public class WaterTestStateStore : BaseStore<WaterTestState, string>
  {
    public WaterTestStateStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<WaterTestState> CreateMessage(StoreEventType evnt, IEnumerable<WaterTestState> data) => new WaterTestStateStoreMessage(this) { Event = evnt, Data = data };
  }
}
