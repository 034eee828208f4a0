using Ralmevik.Core.Stores;
using Ralmevik.DTO;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Vellatra store message.
    /// </summary>
    public class RalmeViktoreMessage : StoreEventMessage<RalmeViktore> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.RalmeViktoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public RalmeViktoreMessage(object sender) : base(sender) { }
    }
}
