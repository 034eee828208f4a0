/*
 * Defines the abstract base for order confirmation detail rows: a title, three text lines, an
 * optional image and a bottom corner value, each notifying through SetProperty. A subclass picks
 * in the base constructor whether the image shows, then fills the strings; any line it skips stays
 * null.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class OrderConfirmationDetailCellViewModel : BaseCellViewModel
    {
        private string _title;
        private string _line1;
        private string _line2;
        private string _line3;
        private string _image;
        private bool _showImage;
        private int _roundBottom;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Line1
        {
            get => _line1;
            set => SetProperty(ref _line1, value);
        }

        public string Line2
        {
            get => _line2;
            set => SetProperty(ref _line2, value);
        }

        public string Line3
        {
            get => _line3;
            set => SetProperty(ref _line3, value);
        }

        public string Image
        {
            get => _image;
            set => SetProperty(ref _image, value);
        }

        public bool ShowImage
        {
            get => _showImage;
            set => SetProperty(ref _showImage, value);
        }

        /// <summary>
        /// Zero until a subclass sets it; the address and payment rows set 10 through
        /// SetHasRoundBottom.
        /// </summary>
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        /// <summary>
        /// Protected, so only subclasses create rows, and the image flag is fixed before any
        /// subclass code runs.
        /// </summary>
        protected OrderConfirmationDetailCellViewModel(bool showImage)
        {
            ShowImage = showImage;
        }
    }
}
