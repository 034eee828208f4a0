/*
 * Navigation data for opening the shop tab from a deep link: the search type, the query and a
 * best-seller flag.
 */
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.Routing.Parameters
{
    public class ShopDeepLinkParameter
    {
        public SearchSuggestionEnum DeepLinkSearchType { get; set; }
        public string DeepLinkSearchQuery { get; set; } = null!;
        public bool BestSeller { get; set; }
    }
}
