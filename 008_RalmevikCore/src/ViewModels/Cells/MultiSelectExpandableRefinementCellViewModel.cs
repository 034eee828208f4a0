/*
 * Builds an expandable filter cell with one selection row per refinement value, pre-marking the
 * rows whose values are already in the current filter for this attribute. Selecting a row flips
 * that row's own state, then returns the owner's update callback task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class MultiSelectExpandableRefinementCellViewModel : ExpandableFilterCellViewModel
    {
        private readonly Func<Task> _updateFilterAsync;
        public readonly ProductSearchRefinement Option;

        public MultiSelectExpandableRefinementCellViewModel(ProductSearchRefinement productSearchRefinement,
            Dictionary<string, string> selectedFilters, Func<Task> updateFilter) : base(productSearchRefinement.Label)
        {
            {
                var tempList = new List<BaseCellViewModel>();

                var selectedItems = new List<string>();
                // The filter map stores an attribute's chosen values joined by '|', and empty
                // pieces are dropped, so "a||b" selects a and b. A null map or a missing key
                // selects nothing.
                if (selectedFilters?.TryGetValue(productSearchRefinement.AttributeId, out var values) == true)
                    selectedItems.AddRange(values.Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries));

                // A null Values list produces an empty cell with ItemCount 0 instead of throwing.
                tempList.AddRange(productSearchRefinement.Values?.Select((x, index) =>
                    new RefinementSelectionCellViewModel(x, true, selectedItems.Contains(x.Value)))
                    ?? Enumerable.Empty<RefinementSelectionCellViewModel>());

                ListItems = new ObservableCollection<BaseCellViewModel>(tempList);
                ItemCount = tempList.Count;
            }

            _updateFilterAsync = updateFilter;
            Option = productSearchRefinement;
        }

        protected override Task HandleItemSelected(SelectionCellViewModel selectionCellViewModel)
        {
            // The row is flipped before the callback runs, so the callback already sees the new
            // selection.
            selectionCellViewModel.SetSelected(!selectionCellViewModel.Selected);

            var values = ListItems
                .OfType<RefinementSelectionCellViewModel>()
                .Select(x => x.RefinementValue)
                .ToList();

            return _updateFilterAsync.Invoke();
        }
    }
}
