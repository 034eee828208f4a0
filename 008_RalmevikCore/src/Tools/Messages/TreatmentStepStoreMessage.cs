using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Treatment step store message.
    /// </summary>
    public class TreatmentStepStoreMessage : StoreEventMessage<WaterTreatmentStep> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.TreatmentStepStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public TreatmentStepStoreMessage(object sender) : base(sender) { }
    }
}
