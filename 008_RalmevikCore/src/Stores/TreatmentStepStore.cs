/*
 * Stores WaterTreatmentStep entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed steps in a TreatmentStepStoreMessage built with this store
 * instance.
 */
using System.Collections.Generic;
using Akavache;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Messages;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Stores
{
  public class TreatmentStepStore : BaseStore<WaterTreatmentStep, string>
  {
    public TreatmentStepStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<WaterTreatmentStep> CreateMessage(StoreEventType evnt, IEnumerable<WaterTreatmentStep> data) => new TreatmentStepStoreMessage(this) { Event = evnt, Data = data };
  }
}
