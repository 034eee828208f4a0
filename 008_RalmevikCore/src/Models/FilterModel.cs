/*
 * Search filter state: sort option, selected refinement values keyed by name, and query text.
 */
using System.Collections.Generic;

namespace Ralmevik.Core.Models
{
    public class FilterModel
    {
        public string SelectedSortOption;
        public Dictionary<string, List<string>> SelectedRefinements;
        public string Query;
    }
}
