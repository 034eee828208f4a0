/*
 * Expandable "sort by" section with one single-select row per sorting option. The current option
 * is found by Id, and a tap re-marks the rows and runs the update callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SingleSelectExpandableSortCellViewModel : ExpandableFilterCellViewModel
    {
        private Func<Task> _updateSortFilterAsync;
        public SingleSelectExpandableSortCellViewModel(List<ProductSearchSortingOption> options, ProductSearchSortingOption selectedOption,
            Func<Task> updateFilter) : base(Strings.SortBy)
        {
            var itemCells = new List<BaseCellViewModel>();
            // With no current option, selectedOption?.Id is null, so only options whose Id is also
            // null would be marked.
            itemCells.AddRange(options.Select((x, index) =>
                new SortSelectionCellViewModel(x, selectedOption?.Id == x.Id)));

            ListItems = new ObservableCollection<BaseCellViewModel>(itemCells);
            ItemCount = itemCells.Count;
            
            _updateSortFilterAsync = updateFilter;
        }

        protected override Task HandleItemSelected(SelectionCellViewModel selectionCellViewModel)
        {
            // Re-marking compares titles, not ids, so two options with the same label are marked
            // together.
            ListItems.OfType<SelectionCellViewModel>().ToList().ForEach(x => x.SetSelected(x.Title == selectionCellViewModel.Title));
            return _updateSortFilterAsync.Invoke();
        }
    }
}
