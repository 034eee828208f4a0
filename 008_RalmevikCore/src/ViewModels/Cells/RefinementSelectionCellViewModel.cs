/*
 * A selectable row for one search refinement value. It passes the value's label and the single- or
 * multi-select mode to the base selection cell, and keeps the value so the chosen refinement can
 * be read back.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RefinementSelectionCellViewModel : SelectionCellViewModel
    {
        public readonly ProductSearchRefinementValue RefinementValue;

        public RefinementSelectionCellViewModel(ProductSearchRefinementValue value, bool multiSelect, bool selected)
            : base(value.Label, multiSelect, selected)
        {
            RefinementValue = value;
        }
    }
}
