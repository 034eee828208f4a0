using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// One shipping option row with a radio button.
    /// </summary>
    public class ShippingMethodCellViewModel : BaseCellViewModel
    {
        private bool _isSelected;
        
        public ShippingMethod ShippingMethod { get; private set; }
        
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _price;
        public string Price
        {
            get => _price;
            set => SetProperty(ref _price, value);
        }
        
        private string _selectedImage;
        public string SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }

        // The names the shipping-method row binds by: the method's name and price, whether it is
        // chosen, and what a tap on its name asks for (set by the list that shows it).
        public string Name => Title;
        public string Description => Price;
        public bool IsSelected => _isSelected;
        public IMvxCommand OnShippingMethodInfoRequestCommand { get; set; }

        public ShippingMethodCellViewModel(ShippingMethod shippingMethod, bool isSelected)
        {
            ShippingMethod = shippingMethod;
            Title = shippingMethod.Name;
            // Price shown with a dollar sign and two decimals, e.g. 5.5 becomes "$5.50".
            Price = $"${shippingMethod.Price:F}";
            SetSelected(isSelected);
        }

        /// <summary>
        /// Does not clear other rows; the owning list must deselect them.
        /// </summary>
        public void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            SelectedImage = _isSelected ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
            RaisePropertyChanged(nameof(IsSelected));
        }
    }
}
