/*
 * Single-select (radio-image) row for a sorting option. It keeps the option itself so a handler
 * can read which sort was chosen.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SortSelectionCellViewModel : SelectionCellViewModel
    {
        public readonly ProductSearchSortingOption Option;
        public SortSelectionCellViewModel(ProductSearchSortingOption option, bool selected) : base(option.Label, false, selected)
        {
            Option = option;
        }
    }
}
