/*
 * Holds one page of product search results, with refinements, sorting options, phrase suggestions
 * and the refinements already selected. GetSelectedRefinementCount turns the selected map into the
 * number of chosen options.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductSearchResult
    {
        public int Count { get; set; }

        public int FetchDate { get; set; }

        public List<ProductSearchHit> Hits { get; set; }

        public string Next { get; set; }

        public string Previous { get; set; }

        public string Query { get; set; }

        public List<ProductSearchRefinement> Refinements { get; set; }

        public Suggestion SearchPhraseSuggestions { get; set; }

        public Dictionary<string, string> SelectedRefinements { get; set; }

        public string SelectedSortingOption { get; set; }

        public List<ProductSearchSortingOption> SortingOptions { get; set; }

        public int Start { get; set; }
        public int Total { get; set; }

        /// <summary>
        /// Counts one for each selected attribute, but counts each |-separated option separately,
        /// and returns 0 when SelectedRefinements is null. For example, brand "a|b" plus color
        /// "red" gives 2 + 1 = 3.
        /// </summary>
        public int GetSelectedRefinementCount()
        {
            int count = 0;
            if (SelectedRefinements != null)
            {
                foreach (KeyValuePair<string, string> refinement in SelectedRefinements)
                {
                    // value may contain multiple options seperated by |
                    if (refinement.Value.IndexOf("|") >= 0)
                    {
                        // RemoveEmptyEntries drops blanks, so "a||b|" counts 2 and a lone "|" adds
                        // 0. Each value must be non-null for IndexOf to run.
                        count += refinement.Value.Split("|", System.StringSplitOptions.RemoveEmptyEntries).Length;
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
