/*
 * Adds no state or behaviour to the base cell, so only its type sets it apart.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class LoadMoreCellViewModel : BaseCellViewModel
    {
        public LoadMoreCellViewModel()
        {
        }
    }
}
