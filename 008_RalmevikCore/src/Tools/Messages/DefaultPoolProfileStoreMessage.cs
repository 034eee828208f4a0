using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;
namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Default pool profile store message.
    /// </summary>
    public class DefaultPoolProfileStoreMessage : StoreEventMessage<PoolProfileIdStore> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.DefaultPoolProfileStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public DefaultPoolProfileStoreMessage(object sender) : base(sender) { }
    }
}
