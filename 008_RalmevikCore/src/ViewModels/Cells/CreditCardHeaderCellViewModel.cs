/*
 * Backs the header row of the card list in checkout, holding a title, a price and a selected-image
 * flag. SetSelected keeps the selection field and ShowSelectedImage in step, and both the
 * constructor and IsChecked go through it.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CreditCardHeaderCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Public and writable directly, but a direct write does not update ShowSelectedImage;
        /// SetSelected and IsChecked keep the two matching. The selection cell in
        /// CreditCardExpandableCellViewModel calls SetSelected(false) on each header in its list.
        /// </summary>
        public bool _isSelected;

        public ShippingMethod ShippingMethod { get; private set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                MutatePropertyChanged(() => Title);
            }
        }

        private string _price;
        public string Price
        {
            get => _price;
            set
            {
                _price = value;
                MutatePropertyChanged(() => Price);
            }
        }

        private string _selectedImage;
        public string SelectedImage
        {
            get => _selectedImage;
            set
            {
                _selectedImage = value;
                MutatePropertyChanged(() => SelectedImage);
            }
        }

        private bool _showSelectedImage;
        public bool ShowSelectedImage
        {
            get => _showSelectedImage;
            set
            {
                _showSelectedImage = value;
                MutatePropertyChanged(() => ShowSelectedImage);
            }
        }

        public CreditCardHeaderCellViewModel(bool isSelected)
        {
            SetSelected(isSelected);
        }

        public void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            ShowSelectedImage = isSelected;
        }

        /// <summary>The header's new-card option is the chosen payment.</summary>
        public bool IsChecked
        {
            get => _isSelected;
            // Goes through SetSelected, so binding the check state also updates ShowSelectedImage.
            set => SetSelected(value);
        }

        /// <summary>The new-card entries show under the header.</summary>
        public bool IsExpanded { get; set; }

        /// <summary>The header shows the plus sign to add a new card.</summary>
        public bool IsAdd { get; set; }
    }
}
