/*
 * Declares a cell type with no data of its own beyond BaseCellViewModel.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class NotificationDisabledCellViewModel : BaseCellViewModel
    {
        public NotificationDisabledCellViewModel() : base()
        {

        }
    }
}
