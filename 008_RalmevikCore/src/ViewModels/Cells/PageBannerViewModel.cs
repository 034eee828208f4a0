/*
 * Wraps one image source string for a banner row; it is passed at construction and can be rebound
 * through ImageSource.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class PageBannerViewModel : BaseCellViewModel
    {
        private string _imageSource;
        public string ImageSource
        {
            get { return _imageSource; }
            set { SetProperty(ref _imageSource, value); }
        }

        public PageBannerViewModel(string imageSource)
        {
            ImageSource = imageSource;
        }
    }
}
