using Ralmevik.Core.Stores;
using Ralmevik.DTO;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Water treatment plan store message.
    /// </summary>
    public class WaterTreatmentPlanStoreMessage : StoreEventMessage<WaterTreatmentPlan> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.WaterTreatmentPlanStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public WaterTreatmentPlanStoreMessage(object sender) : base(sender) { }
    }
}
