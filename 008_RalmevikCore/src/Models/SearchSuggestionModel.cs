/*
 * Bundles suggestion results with the list of recent searches so both can be shown together.
 */
using System.Collections.Generic;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models
{
    public class SearchSuggestionModel
    {
        public SuggestionResult Suggestions { get; set; }
        public List<SearchSuggestion> RecentSearches { get; set; }
    }
}
