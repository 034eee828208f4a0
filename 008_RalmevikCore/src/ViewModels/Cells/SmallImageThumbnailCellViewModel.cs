/*
 * A thumbnail cell holding one image name, set at construction and changeable later with change
 * notification.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class SmallImageThumbnailCellViewModel : BaseCellViewModel
    {
        private string _imageName;

        public string ImageName
        {
            get => _imageName;
            set { SetProperty(ref _imageName, value); }
        }

        public SmallImageThumbnailCellViewModel(string imageName)
        {
            ImageName = imageName;
        }
    }
}
