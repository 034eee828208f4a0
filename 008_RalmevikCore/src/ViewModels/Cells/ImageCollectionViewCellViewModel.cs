/*
 * Wraps one image address for an image collection cell and raises change notification when the
 * address is replaced.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class ImageCollectionViewCellViewModel : BaseCellViewModel
    {
        private string _ImageUrl;

        public string ImageUrl
        {
            get => _ImageUrl;
            set => SetProperty(ref _ImageUrl, value);
        }

        public ImageCollectionViewCellViewModel(string imageUrl)
        {
            ImageUrl = imageUrl;
        }
    }
}
