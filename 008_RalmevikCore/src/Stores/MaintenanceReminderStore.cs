/*
 * Stores MaintenanceReminder entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed reminders in a MaintenanceReminderStoreMessage built with this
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
  public class MaintenanceReminderStore : BaseStore<MaintenanceReminder, string>
  {
    public MaintenanceReminderStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<MaintenanceReminder> CreateMessage(StoreEventType evnt, IEnumerable<MaintenanceReminder> data) => new MaintenanceReminderStoreMessage(this) { Event = evnt, Data = data };
  }
}
