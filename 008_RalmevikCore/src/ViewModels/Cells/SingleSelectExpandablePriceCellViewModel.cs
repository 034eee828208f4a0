/*
 * Expandable filter section for a price refinement. It lists one price row per refinement value,
 * marks the row whose label equals the current selection's label, and on a tap marks only the
 * tapped row before running the filter-update callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SingleSelectExpandablePriceCellViewModel : ExpandableFilterCellViewModel
    {
        private Func<Task> _updatePriceFilterAsync;
        public SingleSelectExpandablePriceCellViewModel(ProductSearchRefinement option, ProductSearchRefinementValue selectedOption,
            Func<Task> updateFilter) : base(option.Label)
        {
            var itemCells = new List<BaseCellViewModel>();
            itemCells.AddRange(option.Values.Select((x, index) =>
                new PriceSelectionCellViewModel(x, x.Label == selectedOption?.Label)));

            ListItems = new ObservableCollection<BaseCellViewModel>(itemCells);
            ItemCount = itemCells.Count;

            _updatePriceFilterAsync = updateFilter;
        }

        protected override Task HandleItemSelected(SelectionCellViewModel selectionCellViewModel)
        {
            // Rows are matched by Title, so rows sharing a label are all marked. The callback is
            // invoked without a null check, and its task is returned unawaited.
            ListItems.OfType<SelectionCellViewModel>().ToList().ForEach(x => x.SetSelected(x.Title == selectionCellViewModel.Title));
            return _updatePriceFilterAsync.Invoke();
        }
    }
}
