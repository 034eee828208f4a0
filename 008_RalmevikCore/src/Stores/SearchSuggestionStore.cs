/*
 * Stores SearchSuggestion entities by string id through BaseStore's blob-cache logic. Its only
 * addition is wrapping the changed suggestions in a SearchSuggestionStoreMessage built with this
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
  public class SearchSuggestionStore : BaseStore<SearchSuggestion, string>
  {
    public SearchSuggestionStore(ILogger logger, IMessageHub messenger) : base(logger, messenger)
    {
    }

    protected override StoreEventMessage<SearchSuggestion> CreateMessage(StoreEventType evnt, IEnumerable<SearchSuggestion> data) => new SearchSuggestionStoreMessage(this) { Event = evnt, Data = data };
  }
}
