/*
 * Holds the barcode text for one reward row; the value comes from the constructor argument and
 * raises a change notification like the other cell properties.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardBarcodeCellViewModel : BaseCellViewModel
    {
        #region Properties

        private string _barcodeValue;
        public string BarcodeValue
        {
            get { return _barcodeValue; }
            set { SetProperty(ref _barcodeValue, value); }
        }
        #endregion

        #region Constructor

        public RewardBarcodeCellViewModel(string barcodeText)
        {
            BarcodeValue = barcodeText;
        }
        #endregion

    }
}
