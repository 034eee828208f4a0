using Ralmevik.Core.Stores;
using Ralmevik.DTO;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Vellatra store message.
    /// </summary>
    public class RalmevikStoreMessage : StoreEventMessage<RalmevikStore> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.RalmevikStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public RalmevikStoreMessage(object sender) : base(sender) { }
    }
}
