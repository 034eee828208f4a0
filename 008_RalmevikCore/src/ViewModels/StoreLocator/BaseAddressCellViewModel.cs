using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// Shared address fields for store cells; each setter raises a change notification for binding.
    /// </summary>
    public class BaseAddressCellViewModel : BaseCellViewModel
    {
        string _addressLine1;
        string _addressLine2;
        string _storeName;

        public string AddressLine1
        {
            get => _addressLine1;
            set => SetProperty(ref _addressLine1, value);
        }

        public string AddressLine2
        {
            get => _addressLine2;
            set => SetProperty(ref _addressLine2, value);
        }

        public string StoreName
        {
            get => _storeName;
            set => SetProperty(ref _storeName, value);
        }
    }
}
