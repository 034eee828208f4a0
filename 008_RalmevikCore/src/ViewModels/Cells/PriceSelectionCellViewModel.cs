/*
 * Selection row for one price refinement: the option's label becomes the title, and the option
 * itself is kept in a public field.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PriceSelectionCellViewModel : SelectionCellViewModel
    {
        public readonly ProductSearchRefinementValue Option;

        /// <summary>
        /// option must be non-null, since its Label is read in the base call.
        /// </summary>
        public PriceSelectionCellViewModel(ProductSearchRefinementValue option, bool selected)
            : base(option.Label, false, selected)
        {
            Option = option;
        }
    }
}
