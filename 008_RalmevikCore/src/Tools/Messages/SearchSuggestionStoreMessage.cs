using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Search suggestion store message.
    /// </summary>
    public class SearchSuggestionStoreMessage : StoreEventMessage<SearchSuggestion> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.SearchSuggestionStoreMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public SearchSuggestionStoreMessage(object sender) : base(sender) { }
    }
}
