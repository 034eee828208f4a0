/*
 * Cacheable search suggestion with an id, display name, suggestion kind and the time it was last
 * cached.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using System;

namespace Ralmevik.Core.Models
{
    public class SearchSuggestion : ICachedEntity<string>
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public SearchSuggestionEnum SuggestionType { get; set; }
        public DateTime DateLastCached { get; set; }
    }
}
