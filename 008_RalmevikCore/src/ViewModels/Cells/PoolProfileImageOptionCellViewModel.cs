/*
 * Option cell in a pool-profile image collection: an image name plus a checkmark flag, with Check
 * and Uncheck methods for changing it.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfileImageOptionCellViewModel : BaseCellViewModel
    {
        private string _imageName;
        public string ImageName { private get; set; }
        private bool _showCheckMark;
        public bool ShowCheckMark { private get; set; }

        public PoolProfileImageOptionCellViewModel(string imageName, bool showCheckMark)
        {
        }

        public void Uncheck()
        {
        }

        public void Check()
        {
        }

    }
}
