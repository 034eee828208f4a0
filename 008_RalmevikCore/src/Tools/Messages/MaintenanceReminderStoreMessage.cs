using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Maintenance reminder store message.
    /// </summary>
    public class MaintenanceReminderStoreMessage : StoreEventMessage<MaintenanceReminder> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.MaintenanceReminderStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public MaintenanceReminderStoreMessage(object sender) : base(sender) { }
    }
}
