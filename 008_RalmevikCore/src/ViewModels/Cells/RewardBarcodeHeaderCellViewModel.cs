/*
 * Header row for the reward barcode list; it adds no properties or logic to its base class.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardBarcodeHeaderCellViewModel : BaseCellViewModel
    {
        #region Properties


        #endregion

        #region Constructor

        public RewardBarcodeHeaderCellViewModel()
        {
        }
        #endregion

    }
}
