using Ralmevik.Core.Stores;
using Ralmevik.Core.Models.ModelState;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Water test state store message.
    /// </summary>
    public class WaterTestStateStoreMessage : StoreEventMessage<WaterTestState> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.WaterTestStateStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public WaterTestStateStoreMessage(object sender) : base(sender) { }
    }
}
