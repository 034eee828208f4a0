/*
 * Row with a title and a selection image. The constructor picks checkbox images for multi-select
 * lists and radio-button images otherwise, and SetSelected flips Selected and swaps SelectedImage
 * between the two stored image names.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class SelectionCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Raises no change notification; only SelectedImage reports a change of selection.
        /// </summary>
        public bool Selected { get; private set; }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        
        private string _selectedImage;
        public string SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }
        
        private string _selectedImageName;
        public string SelectedImageName
        {
            get => _selectedImageName;
            set => SetProperty(ref _selectedImageName, value);
        }
        
        private string _unselectedImageName;
        public string UnselectedImageName
        {
            get => _unselectedImageName;
            set => SetProperty(ref _unselectedImageName, value);
        }

        public SelectionCellViewModel(string title, bool multiSelect, bool selected)
        {
            Title = title;
            Selected = selected; 
            SelectedImageName = multiSelect ? "ic_checkbox_checked" : "ic_radio_button_checked";
            UnselectedImageName = multiSelect ? "ic_checkbox_unchecked" : "ic_radio_button_unchecked";
            SelectedImage = Selected ? SelectedImageName : UnselectedImageName;
        }

        public void SetSelected(bool isSelected)
        {
            Selected = isSelected;
            // The image is taken from the names as they are at the time of the call, so a change
            // to SelectedImageName or UnselectedImageName shows only after the next call.
            SelectedImage = Selected ? SelectedImageName : UnselectedImageName;
        }
    }
}
