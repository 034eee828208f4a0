/*
 * Declares a data-free cell type that adds nothing to BaseCellViewModel.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class OnboardingChemicalHistoryCellViewModel : BaseCellViewModel
    {
        public OnboardingChemicalHistoryCellViewModel() : base()
        {

        }
    }
}
