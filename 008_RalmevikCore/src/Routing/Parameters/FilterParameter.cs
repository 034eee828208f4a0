/*
 * Navigation data for a product filter screen. It carries the search query, the starting item
 * count, the available and selected sort options, the available refinements and the selected
 * refinement key-value pairs, and an optional store. Results go back through Callback.
 */
using Ralmevik.Core.Models;
using Ralmevik.DTO.Salesforce;
using System;
using System.Collections.Generic;

namespace Ralmevik.Core.Routing.Parameters
{
    public class FilterParameter
    {
        public string? Query { get; set; }
        public int InitialTotalItems { get; set; }
        public ProductSearchSortingOption SelectedSortOption { get; set; } = null!;

        public List<ProductSearchSortingOption> SortOptions { get; set; } = null!;

        public Dictionary<string, string> SelectedRefinements { get; set; } = null!;

        public List<ProductSearchRefinement> Refinements { get; set; } = null!;

        /// <summary>
        /// Null means the caller receives no FilterModel back.
        /// </summary>
        public Action<FilterModel>? Callback { get; set; }

        public Store? MyStore { get; set; }
    }
}
