/*
 * Holds a title and description for one row; both come from the constructor arguments and raise
 * change notifications when set again.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardBarcodeInfoCellViewModel : BaseCellViewModel
    {
        #region Properties

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }
        #endregion

        #region Constructor

        public RewardBarcodeInfoCellViewModel(string title, string description)
        {
            Title = title;
            Description = description;
        }
        #endregion

    }
}
