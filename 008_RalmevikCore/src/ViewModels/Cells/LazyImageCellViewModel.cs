/*
 * Backs a cell that shows one image from a URL, which the constructor sets and the notifying
 * ImageUrl property can replace.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class LazyImageCellViewModel : BaseCellViewModel
    {
        private string _imageUrl;
     
        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }
        public LazyImageCellViewModel(string imageUrl) : base()
        {
            this._imageUrl = imageUrl;
        }
    }
}
