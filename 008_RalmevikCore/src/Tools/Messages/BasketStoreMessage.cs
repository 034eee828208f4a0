using Ralmevik.Core.Stores;
using Ralmevik.DTO.Salesforce;
namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Basket store message.
    /// </summary>
    public class BasketStoreMessage : StoreEventMessage<Basket> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.BasketStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public BasketStoreMessage(object sender) : base(sender) { }
    }
}
