/*
 * An empty cell type that adds nothing to BaseCellViewModel.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class PasswordRequirementCellViewModel : BaseCellViewModel
    {
    }
}
