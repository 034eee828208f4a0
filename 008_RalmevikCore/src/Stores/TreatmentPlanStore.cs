/*
 * Stores WaterTreatmentPlan entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed plans in a WaterTreatmentPlanStoreMessage built with this store
 * instance.
 */
using System.Collections.Generic;
using Akavache;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.DTO;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Stores
{
  public class TreatmentPlanStore : BaseStore<WaterTreatmentPlan, string>
  {
    public TreatmentPlanStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<WaterTreatmentPlan> CreateMessage(StoreEventType evnt, IEnumerable<WaterTreatmentPlan> data) => new WaterTreatmentPlanStoreMessage(this) { Event = evnt, Data = data };
  }
}
